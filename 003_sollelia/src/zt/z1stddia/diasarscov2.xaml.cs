/*
 * Code-behind for a window derived from CGWindow; this part adds no logic beyond loading its
 * XAML-declared layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using allebex;
using z1sck;
using z1stuff;
using System.Windows.Threading;

namespace sollelia.zt.z1stddia {
    /// <summary>
    /// Interaction logic for DiaSARSCoV2.xaml
    /// </summary>
    public partial class DiaSARSCoV2 : CGWindow {
        public DiaSARSCoV2() {
            InitializeComponent();
        }
    }
}
