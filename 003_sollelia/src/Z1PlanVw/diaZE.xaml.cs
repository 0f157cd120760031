/*
 * WPF Grid that builds its XAML-declared child elements when constructed, with no other logic.
 */
using allebex;
using System.Windows;
using System.Windows.Controls;

namespace sollelia.Z1PlanVw
{
    //! Interaction logic for diaZE.xaml
    public partial class diaZE :Grid
    {
        public diaZE()
        {
            this.InitializeComponent();
        }
    }
}
