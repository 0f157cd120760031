/*
 * A WPF window derived from CGWindow, with no logic of its own.
 */
using System.Windows;
using allebex;

namespace sollelia.telvinia
{
    public partial class diaUEWAdjust : CGWindow
    {
        public diaUEWAdjust()
        {
            // Builds the controls declared in XAML.
            InitializeComponent();
        }
    }
}
