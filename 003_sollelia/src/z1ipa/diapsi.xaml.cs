/*
 * Bare window class whose constructor just loads the controls declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1ipa
{
        public partial class diaPSI : CGWindow
        {
                public diaPSI()
                {
                        this.InitializeComponent();
                }
        }
}
