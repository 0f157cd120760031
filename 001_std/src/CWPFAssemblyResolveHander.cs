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

    /// <summary>
    /// An assembly the domain cannot find is looked for beside this one, and the answer (also a
    /// miss) is kept in ResolveCache.
    /// </summary>
    internal static Assembly MyHandler(object sender, System.ResolveEventArgs args)
    {
        Assembly assembly;
        if (!ResolveCache.TryGetValue(args.Name, out assembly))
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(CWPFAssemblyResolveHander).Assembly.Location), new AssemblyName(args.Name).Name + ".dll");
            assembly = System.IO.File.Exists(path) ? Assembly.LoadFrom(path) : null;
            ResolveCache[args.Name] = assembly;
        }
        return assembly;
    }
}
