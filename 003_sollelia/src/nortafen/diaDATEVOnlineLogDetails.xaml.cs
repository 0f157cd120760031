/*
 * Details dialog derived from CGWindow; the code-behind adds no logic and only loads the window's
 * XAML-defined content in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diaDATEVOnlineLogDetails.xaml
    /// </summary>
    public partial class diaDATEVOnlineLogDetails : CGWindow
    {
        public diaDATEVOnlineLogDetails()
        {
            InitializeComponent();
        }
    }
}
