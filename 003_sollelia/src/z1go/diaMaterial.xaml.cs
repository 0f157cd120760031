using System.Windows;
using System.Windows.Controls;
using CGLtools;
using allebex;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaMaterial
    /// </summary>
    public partial class diaMaterial : CGWindow {

        public diaMaterial() {
            // The price, stock and product fields exist only after this call, so set them
            // afterwards.
            this.InitializeComponent();
        }
    }
}
