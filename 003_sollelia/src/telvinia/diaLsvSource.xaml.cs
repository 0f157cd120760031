/*
 * Code-behind for a CGWindow dialog whose layout comes from XAML.
 */
using System.Windows;
using System.Windows.Forms;

using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaLsvSource.xaml
    /// </summary>
    public partial class diaLSVSource : CGWindow {
        /// <summary>
        /// Loads the window's XAML markup.
        /// </summary>
        public diaLSVSource() {
            InitializeComponent();
        }
    }
}
