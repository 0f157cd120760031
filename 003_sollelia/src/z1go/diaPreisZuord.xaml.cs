/*
 * Code-behind for a CGWindow that adds no logic of its own and only loads its XAML.
 */
using CGLtools;
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaPreisZuord
    /// </summary>
    public partial class diaPreisZuord : CGWindow {
        public diaPreisZuord() {
            this.InitializeComponent();
        }
    }
}
