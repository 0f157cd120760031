/*
 * Window code-behind that only builds its XAML-defined layout and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1ipa
{
        public partial class diaIpEingabe : CGWindow
        {
                public diaIpEingabe()
                {
                        this.InitializeComponent();
                }
        }
}
