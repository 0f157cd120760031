/*
 * Code-behind for a CGWindow, where the constructor builds the XAML-declared content and adds no
 * further logic.
 */
using cgvalue;
using System.Windows;
using cgappcom;
using cgversion;
using allebex;

namespace sollelia.zt.z1egk {
    /// <summary>
    /// Interaction logic for DiaGemConfArbeitsplatz.xaml
    /// </summary>
    public partial class DiaGemConfArbeitsplatz : CGWindow {
        public DiaGemConfArbeitsplatz() {
            InitializeComponent();
        }
    }
}
