/*
 * Code-behind for a window derived from CGWindow that loads its XAML layout on construction and
 * declares a routed checked handler and a text-changed handler.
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
    /// Interaction logic for DiaHMVHistZoom2020.xaml
    /// </summary>
    public partial class DiaHMVHistZoom2020 : CGWindow {
        public DiaHMVHistZoom2020() {
            // Handlers named in markup are attached while this call builds the controls, so none
            // of them fire before it runs.
            InitializeComponent();
        }

        private void CHK11_Checked(object sender, RoutedEventArgs e) {

        }

        private void DIAGNOSE_TextChanged(object sender, TextChangedEventArgs e) {

        }
    }
}
