/*
 * Code-behind for a CGWindow that does nothing beyond building the content its XAML declares.
 */
using cgvalue;
using allebex;
using System.Windows;
using Emoji.Wpf;


namespace sollelia.zt.z1egk {
    /// <summary>
    /// Interaction logic for DiaGemConfGlobal.xaml
    /// </summary>
    public partial class DiaGemConfGlobal : CGWindow {
        public DiaGemConfGlobal() {
            InitializeComponent();
          
        }
    }
}
