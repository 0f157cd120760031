/*
 * Window code-behind on CGWindow; nothing beyond loading its XAML runs here, so all content comes
 * from markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using allebex;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaction logic for diaMIOViewer.xaml
    /// </summary>
    public partial class diaMIOViewer : CGWindow
    {
        public diaMIOViewer()
        {
            // Loads the markup before any control can be used.
            InitializeComponent();
        }
    }
}
