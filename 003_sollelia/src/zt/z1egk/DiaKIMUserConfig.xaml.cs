/*
 * Code-behind for a CGWindow dialog whose layout and behaviour all come from the paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using Xceed.Wpf.DataGrid;


namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für DiaKIMUserConfig.xaml
    /// </summary>
    public partial class DiaKIMUserConfig : CGWindow
    {
        public DiaKIMUserConfig()
        {
            // Must run before anything touches XAML-named controls, which stay null until then.
            InitializeComponent();
        }
    }
}
