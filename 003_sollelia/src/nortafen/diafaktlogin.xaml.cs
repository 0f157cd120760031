using System.Windows.Controls;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diafaktlogin.xaml
    /// </summary>
    public partial class diaFaktLogin : CGWindow
    {
        public diaFaktLogin()
        {
            // CGSSPERRWORT exists only after this call builds the XAML.
            InitializeComponent();
        }
    }
}
