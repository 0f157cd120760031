/*
 * Code-behind for the DiaBehAnsprAuslVers window, a CGWindow whose only logic here is loading its
 * XAML content.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using allebex;

namespace sollelia.zt.z1stddia
{
    /// <summary>
    /// Interaction logic for DiaBehAnsprAuslVers.xaml
    /// </summary>
    public partial class DiaBehAnsprAuslVers : CGWindow
    {
        public DiaBehAnsprAuslVers()
        {
            // Any constructor code that touches the window's controls has to come after this call.
            InitializeComponent();
        }
    }
}
