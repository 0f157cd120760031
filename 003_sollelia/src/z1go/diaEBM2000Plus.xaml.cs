/*
 * WPF code-behind for a window subclassing CGWindow, adding no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1go
{
    /// <summary>
    /// Interaction logic for diaEBM2000Plus.xaml
    /// </summary>
    public partial class diaEBM2000Plus : CGWindow
    {
        public diaEBM2000Plus()
        {
            // Loads the XAML layout; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
