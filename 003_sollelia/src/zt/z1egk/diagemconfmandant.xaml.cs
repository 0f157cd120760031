/*
 * Code-behind for a CGWindow that loads its XAML-defined content in the constructor.
 */
using cgvalue;
using System.Windows;
using cgversion;
using allebex;

namespace sollelia.zt.z1egk {
    /// <summary>
    /// Interaction logic for DiaGemConfMandant.xaml
    /// </summary>
    public partial class DiaGemConfMandant : CGWindow {
        public DiaGemConfMandant() {
            InitializeComponent();
        }
    }
}
