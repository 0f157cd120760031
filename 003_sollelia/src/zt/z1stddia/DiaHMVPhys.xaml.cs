/*
 * Window that does nothing beyond building its XAML-declared controls on construction.
 */
using allebex;

namespace sollelia.zt.z1stddia
    {
    public partial class DiaHMVPhys : CGWindow
        {
        public DiaHMVPhys()
            {
                InitializeComponent();
            }
        }
    }
