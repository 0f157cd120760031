/*
 * Grid-based WPF view whose constructor builds the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO.Packaging;



using System.Windows.Resources;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using allebex;




using CG = cgMethoden;


namespace sollelia.Z1PlanVw
{
    public partial class diaENDO : Grid
    {
        public diaENDO()
        {
            // Named markup elements stay null until this call assigns them.
            InitializeComponent();
        }
    }
}
