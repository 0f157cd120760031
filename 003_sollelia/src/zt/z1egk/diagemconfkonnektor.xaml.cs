/*
 * Code-behind for a CGWindow whose constructor only runs InitializeComponent for its XAML layout.
 */
using cgvalue;
using System.Windows;
using cgversion;
using allebex;

namespace sollelia.zt.z1egk {
    /// <summary>
    /// Interaction logic for DiaGemConfKonnektor.xaml
    /// </summary>
    public partial class DiaGemConfKonnektor : CGWindow {
        public DiaGemConfKonnektor() {
            InitializeComponent();

        }
    }
}
