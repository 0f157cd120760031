using System.Windows;
using System.Windows.Controls;
using allebex;


namespace sollelia.zt.z1stddia
{
    public partial class DIA_ZEGUTACHTEN10B : CGWindow
    {
        public DIA_ZEGUTACHTEN10B()
        {
            InitializeComponent();
        }
    }
}
