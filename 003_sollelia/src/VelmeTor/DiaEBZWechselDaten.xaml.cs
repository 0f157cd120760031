/*
 * Window code-behind: all layout and behaviour come from the XAML that InitializeComponent loads.
 */
using System.Windows;
using System.Windows.Controls;
using CG = allebex;

namespace sollelia.VelmeTor
{
    public partial class DiaEBZWechselDaten : CG.CGWindow
    {
        public DiaEBZWechselDaten()
        {
            InitializeComponent();
        }
    }
}
