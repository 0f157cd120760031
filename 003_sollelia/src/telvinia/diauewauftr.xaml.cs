/*
 * A WPF window derived from CGWindow, with no logic of its own.
 */
using allebex;

namespace sollelia.telvinia
{
    public partial class diaUEWAuftr : CGWindow
    {
        public diaUEWAuftr()
        {
            // Builds the controls declared in XAML.
            InitializeComponent();
        }
    }
}
