/*
 * Window whose constructor only builds the controls declared in its XAML markup.
 */
using allebex;

namespace sollelia.zt.z1stddia
    {
    public partial class DiaHMVLogopaedie : CGWindow
        {
        public DiaHMVLogopaedie()
            {
                InitializeComponent();
            }
        }
    }
