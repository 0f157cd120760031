/*
 * Dialog window on CGWindow that only loads its XAML, where all content and bindings are declared.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using Xceed.Wpf.DataGrid;
using System.Windows.Threading;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für diaPHRManagement2.xaml
    /// </summary>
    public partial class diaPHRManagement2 : CGWindow
    {
        public diaPHRManagement2()
        {
            // Named elements are reachable only after this returns.
            InitializeComponent();
        }
    }
}
