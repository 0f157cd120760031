/*
 * Code-behind for a XAML window; its constructor only builds the markup-defined controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace sollelia.VelmeTor
{
    public partial class diaLstView : allebex.CGWindow
    {
        public diaLstView()
        {
            InitializeComponent();
        }
    }
}
