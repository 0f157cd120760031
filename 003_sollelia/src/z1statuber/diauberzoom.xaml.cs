/*
 * Partial CGWindow subclass whose content all comes from the XAML markup loaded at construction.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using z1commoncs;

namespace sollelia.z1statuber
{
    public partial class diaUberZoom : CGWindow
    {
        public diaUberZoom()
        {
            InitializeComponent();
        }
    }
}
