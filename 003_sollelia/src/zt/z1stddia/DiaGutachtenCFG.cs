/*
 * Code-behind for the DiaGutachtenCFG window, which adds nothing to CGWindow here except loading
 * its XAML-defined content.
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
    /// Interaction logic for DiaGutachtenCFG.xaml
    /// </summary>
    public partial class DiaGutachtenCFG : CGWindow
    {
        public DiaGutachtenCFG()
        {
            // Creates the markup's elements and assigns the named control fields before the
            // constructor returns.
            InitializeComponent();
        }
    }
}
