/*
 * Code-behind for a window whose constructor only builds the controls declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace sollelia.nortafen.N15_Main
{
    /// Interaktionslogik für diaFibu.xaml
    public partial class diaFibu : allebex.CGWindow
    {
        public diaFibu()
        {
            InitializeComponent();
        }
    }
}
