/*
 * Code-behind for a WPF window derived from CGWindow; its layout and behavior come from the
 * matching XAML markup.
 */
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using allebex;
using Xceed.Wpf.Toolkit;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diaFaktAdjust.xaml
    /// </summary>
    public partial class diaFaktAdjust : CGWindow
    {
        public diaFaktAdjust()
        {
            // Builds the elements declared in the XAML; named controls stay null until this call
            // has run.
            InitializeComponent();
        }
    }
}
