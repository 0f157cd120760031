using System.Windows;
using System.Windows.Controls;
using CGLtools;
using allebex;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaMetall
    /// </summary>
    public partial class diaMetall : CGWindow {

        public diaMetall() {
            // Preiscopy, Schleifreste and the other named controls are created from the XAML here.
            this.InitializeComponent();
        }
    }
}
