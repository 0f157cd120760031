/*
 * Only loads its XAML markup; the window adds no code-behind logic.
 */
using System.Windows;
using CG = allebex;

namespace sollelia.VelmeTor
{
    public partial class diaEBZWechselUPT : CG.CGWindow
    {
        public diaEBZWechselUPT()
        {
            InitializeComponent();
        }
    }
}
