using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diafibu02.xaml
    /// </summary>
    public partial class diaFibu02 : CGWindow
    {
        public diaFibu02()
        {
            // The combo boxes and grid exist only after this call.
            InitializeComponent();
        }
    }
}
