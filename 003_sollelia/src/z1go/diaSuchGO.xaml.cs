using System.Windows;
using System.Windows.Controls;
using CGLtools;
using allebex;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaSuchGO
    /// </summary>
    public partial class diaSuchGO : CGWindow {
        public diaSuchGO() {
            // ListGO, the filter checkboxes and the Stack panels are created here from the XAML.
            this.InitializeComponent();
        }
    }
}
