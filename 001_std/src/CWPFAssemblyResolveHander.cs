using System.Reflection;

/// <summary>
/// ResolveCache is shared by all instances and starts as null.
/// </summary>
internal class CWPFAssemblyResolveHander
{
    internal static System.Collections.Generic.Dictionary<string, System.Reflection.Assembly> ResolveCache = null;

    public CWPFAssemblyResolveHander()
    {
    }
}
