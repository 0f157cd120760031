using allebex;
using System.Windows;
using System.Windows.Controls;

namespace sollelia.z1go
{
    /// <summary>
    /// Interaction logic for diaFestpreis.xaml
    /// </summary>
    public partial class diaFestpreis : CGWindow
    {
        public diaFestpreis()
        {
            // Builds the controls from the XAML; named fields stay null until then.
            InitializeComponent();
        }
    }
}
