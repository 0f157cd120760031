using System.Windows;
using System.Windows.Controls;
using CGLtools;
using allebex;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaSuchBEL
    /// </summary>
    public partial class diaSuchBEL : CGWindow {
        public diaSuchBEL() {
            // ListBEL and the Preis1 to Preis5 blocks are null until this call has run.
            this.InitializeComponent();
        }
    }
}
