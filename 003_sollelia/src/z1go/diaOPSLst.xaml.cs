using System.Windows;
using System.Windows.Controls;
using CGLtools;
using allebex;

namespace sollelia.z1go {
    /// <summary>
    /// Interaction logic for diaOPSLst
    /// </summary>
    public partial class diaOPSLst : CGWindow {
        public diaOPSLst() {
            // CGGRID and the CGLMEMO blocks are null before this call, so any setup must follow
            // it.
            this.InitializeComponent();
        }
    }
}
