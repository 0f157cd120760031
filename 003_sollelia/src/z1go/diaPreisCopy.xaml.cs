using CGLtools;
using allebex;
using System.Windows;
using System.Windows.Controls;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaPreisCopy
    /// </summary>
    public partial class diaPreisCopy : CGWindow {
        public diaPreisCopy() {
            // Quelle, Ziel and Prozent are bound here, so preset values only after this line.
            this.InitializeComponent();
        }
    }
}
