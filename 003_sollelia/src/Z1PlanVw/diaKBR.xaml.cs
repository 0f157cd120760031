/*
 * A WPF Grid panel whose constructor builds its layout from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using sollelia.Properties;
using sollelia;

namespace sollelia.Z1PlanVw
{
    public partial class diaKBR : Grid
    {
        public diaKBR()
        {
            InitializeComponent();
        }
    }
}
