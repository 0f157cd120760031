/*
 * Code-behind for a Grid subclass whose content is declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1todo
{
    public partial class diaPSPKfo : Grid
    {
        public diaPSPKfo()
        {
            // Without this call, the children declared in the XAML never appear.
            this.InitializeComponent();
        }
    }
}
