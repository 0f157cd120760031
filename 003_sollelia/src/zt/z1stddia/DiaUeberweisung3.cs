using System.Windows;
using System.Windows.Controls;
using allebex;


namespace sollelia.zt.z1stddia
{
    public partial class DiaUeberweisung3 : CGWindow
    {
        public DiaUeberweisung3()
        {
            InitializeComponent();
        }
    }
}
