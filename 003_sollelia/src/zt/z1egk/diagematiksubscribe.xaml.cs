/*
 * Window code-behind whose constructor only builds the XAML-declared content.
 */
using System.Windows;
using cgvalue;
using allebex;

namespace sollelia.zt.z1egk {
    public partial class diaGematikSubscribe : CGWindow {
        public diaGematikSubscribe()
        {
            InitializeComponent();
        }
    }
}
