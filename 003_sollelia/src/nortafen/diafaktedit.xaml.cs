/*
 * Code-behind for a CGWindow-based WPF window whose constructor only loads the content defined in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diafaktedit.xaml
    /// </summary>
    public partial class diaFaktEdit : CGWindow
    {
        public diaFaktEdit()
        {
            // Creates the visual tree from the markup before the window is shown.
            InitializeComponent();
        }
    }
}
