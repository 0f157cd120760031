using System.Windows;
using System.Windows.Controls;
using allebex;
using CGLtools;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaMacCopy
    /// </summary>
    public partial class diaMacCopy : CGWindow {
        public diaMacCopy() {
            // Check1 to Check4 and the text blocks are only assigned once the XAML loads here.
            this.InitializeComponent();
        }
    }
}
