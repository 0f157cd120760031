using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1go
{
    /// <summary>
    /// Interaction logic for diaBema.xaml
    /// </summary>
    public partial class diaBema : CGWindow
    {
        public diaBema()
        {
            // Builds the controls from the XAML; named fields stay null until then.
            InitializeComponent();
        }
    }
}
