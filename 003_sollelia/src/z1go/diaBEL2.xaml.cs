using allebex;
using System.Windows;
using System.Windows.Controls;

namespace sollelia.z1go
{
    /// <summary>
    /// Interaction logic for diaBEL2.xaml
    /// </summary>
    public partial class diaBEL2 : CGWindow
    {
        public diaBEL2()
        {
            // Builds the controls from the XAML; named fields stay null until then.
            InitializeComponent();
        }
    }
}
