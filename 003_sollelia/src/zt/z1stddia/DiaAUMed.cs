/*
 * Code-behind for the DiaAUMed window, a CGWindow whose content is declared in XAML.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using Emoji.Wpf;
using allebex;

namespace sollelia.zt.z1stddia
{
    /// <summary>
    /// Interaction logic for DiaAUMed.xaml
    /// </summary>
    public partial class DiaAUMed : CGWindow
    {
        public DiaAUMed()
        {
            // Loads that markup; the named control fields stay null until this returns.
            InitializeComponent();
        }
    }
}
