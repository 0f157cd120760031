/*
 * WPF Grid whose constructor only builds the child elements declared in its paired XAML markup.
 */
using allebex;
using System.Windows;
using System.Windows.Controls;

namespace sollelia.Z1PlanVw
{
    //! Interaction logic for diaPAR.xaml
    public partial class diaPAR :Grid
    {
        public diaPAR()
        {
            this.InitializeComponent();
        }
    }
}
