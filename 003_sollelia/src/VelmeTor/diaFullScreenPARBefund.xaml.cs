/*
 * InitializeComponent builds the XAML-defined content, and no other code runs.
 */
using System.Windows;
using CG = allebex;

namespace sollelia.VelmeTor
{
    public partial class diaFullScreenPARBefund : CG.CGWindow
    {
        public diaFullScreenPARBefund()
        {
            InitializeComponent();
        }
    }
}
