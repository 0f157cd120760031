/*
 * Code-behind for a window derived from CGWindow, whose only logic is loading its XAML-declared
 * layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using allebex;
using z1sck;
using z1rw;
using z1rz;
using z1stuff;
using System.Windows.Threading;


namespace sollelia.zt.z1stddia {
    /// <summary>
    /// Interaction logic for DiaHMVGenehmigung2020.xaml
    /// </summary>
    public partial class DiaHMVGenehmigung2020 : CGWindow {
        public DiaHMVGenehmigung2020() {
            // InitializeComponent builds the controls declared in markup, so without it the window
            // opens with no content.
            InitializeComponent();
        }
    }
}
