/*
 * Dialog window derived from CGWindow; its constructor only loads the XAML-defined layout, so all
 * content and behavior live in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diaDATEVOnlineError.xaml
    /// </summary>
    public partial class diaDATEVOnlineError : CGWindow
    {
        public diaDATEVOnlineError()
        {
            InitializeComponent();
        }
    }
}
