/*
 * Code-behind for a CGWindow subclass whose content and layout all come from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1ipa
{
        public partial class diaParvar : CGWindow
        {
                public diaParvar()
                {
                        this.InitializeComponent();
                }
        }
}
