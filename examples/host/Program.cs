using System;
using System.Windows;
using System.Windows.Interop;

/// <summary>
/// The native host program's part, done from C#: the steps the host takes through the bridge
/// (001_std) to show one dialog of sollelia modally under its own window. The native half of the
/// bridge, cgwpfcpp.dll, must lie beside the program: CreateDialogObject constructs the native
/// dialog there.
/// </summary>
internal static unsafe class Program
{
    [STAThread]
    private static void Main()
    {
        Module1.WPFCGSetAssemblyResolveHander();
        // The application outlives each dialog; the parts find allebex's theme keys through its resources.
        var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
        application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/allebex;component/Themes/Generic.xaml") });
        Module1.SetCGColorValue((CGColor.ColorKind)allebex.CGColor.Karteireiter_Background0, 0x00E0C0A0u);
        Module1.SetScaleFactor(1.0);

        CWPFDialog* dialog = (CWPFDialog*)Module1.CreateDialogObject();
        // The native constructor leaves these handle slots to its managed caller.
        Module1.AllocNodeCacheHandle(&((CWPFWndBase*)dialog)->m_Wnd);
        Module1.AllocRoutedEventHandlers(&dialog->_eventHadler.m_Handlers);
        Module1.SetNodeCacheTarget(Module1.AllocNodeCacheRefHandle(&((CWPFWndBase*)dialog)->m_Cache.m_Cache), new CWPFNodeCacheRef());
        var dialogRef = new CWPFDialogRef(dialog) { m_Window = new sollelia.z1prax.diaMandant() };
        Module1.SetWndRefTarget(&((CWPFWndBase*)dialog)->m_Wnd, dialogRef);

        var owner = new Window { Title = "Host", Width = 400, Height = 300 };
        owner.Show();
        dialogRef.DoShowDialog((WindowHandle*)new WindowInteropHelper(owner).Handle);
        owner.Close();
    }
}
