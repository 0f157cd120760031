/*
 * Code-behind for the DiaAUCfg window; its layout and controls come from its XAML markup.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1stddia
{
    /// <summary>
    /// Interaction logic for DiaAUCfg.xaml
    /// </summary>
    public partial class DiaAUCfg : CGWindow
    {
        public DiaAUCfg()
        {
            // Builds the XAML content, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
