/*
 * Grid-derived WPF view whose construction loads its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO.Packaging;



using System.Windows.Resources;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;




using CG = cgMethoden;

using allebex;


namespace sollelia.Z1PlanVw
{
    public partial class diaFAL : Grid
    {
        public diaFAL()
        {
            // Loads and connects the markup, so any code that touches named elements must come
            // after it.
            InitializeComponent();
        }
    }
}
