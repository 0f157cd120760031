/*
 * WPF code-behind for a window subclassing CGWindow, adding no logic beyond loading its markup.
 */
using allebex;
using System.Windows;
using System.Windows.Controls;

namespace sollelia.z1go
{
    /// <summary>
    /// Interaction logic for diaBELtoMatCopy.xaml
    /// </summary>
    public partial class diaBELtoMatCopy : CGWindow
    {
        public diaBELtoMatCopy()
        {
            // Loads the XAML layout; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
