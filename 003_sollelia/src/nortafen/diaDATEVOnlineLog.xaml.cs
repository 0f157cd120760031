/*
 * Window derived from CGWindow whose code-behind only calls InitializeComponent, so its layout and
 * any bindings come entirely from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diaDATEVOnlineLog.xaml
    /// </summary>
    public partial class diaDATEVOnlineLog : CGWindow
    {
        public diaDATEVOnlineLog()
        {
            InitializeComponent();
        }
    }
}
