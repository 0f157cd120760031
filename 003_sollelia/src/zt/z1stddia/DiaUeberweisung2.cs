using System.Windows;
using System.Windows.Controls;
using allebex;


namespace sollelia.zt.z1stddia
{
    public partial class DiaUeberweisung2 : CGWindow
    {
        public DiaUeberweisung2()
        {
            InitializeComponent();
        }
    }
}
