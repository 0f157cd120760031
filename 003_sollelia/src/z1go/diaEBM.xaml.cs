using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1go
{
    /// <summary>
    /// Interaction logic for diaEBM.xaml
    /// </summary>
    public partial class diaEBM : CGWindow
    {
        public diaEBM()
        {
            // Creates the controls, including the date pickers inside the group box; both are null
            // before this.
            InitializeComponent();
        }
    }
}
