/*
 * Code-behind for a CGWindow-based WPF window; everything it displays is declared in the paired
 * XAML file.
 */
using System.Windows;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diafaktwahl.xaml
    /// </summary>
    public partial class diaFaktWahl : CGWindow
    {
        public diaFaktWahl()
        {
            // Loads that markup and connects its named elements to this class.
            InitializeComponent();
        }
    }
}
