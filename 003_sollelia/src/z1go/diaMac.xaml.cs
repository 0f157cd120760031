/*
 * Code-behind for a CGWindow whose constructor only builds the window's controls from its paired
 * XAML markup.
 */
using CGLtools;
using allebex;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using sollelia.z1go;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaMac
    /// </summary>
    public partial class diaMac : CGWindow {
        public diaMac() {
            this.InitializeComponent();
        }
    }
}
