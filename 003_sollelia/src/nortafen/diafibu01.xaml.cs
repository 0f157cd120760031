/*
 * Code-behind for a WPF window derived from CGWindow, with no logic beyond loading its XAML
 * content.
 */
using System.Windows.Controls;
using System.Windows;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diafibu01.xaml
    /// </summary>
    public partial class diaFibu01 : CGWindow
    {
        public diaFibu01()
        {
            // Builds the window's controls from the markup; code touching named controls must run
            // after this.
            InitializeComponent();
        }
    }
}
