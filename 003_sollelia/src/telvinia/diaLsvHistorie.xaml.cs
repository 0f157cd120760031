/*
 * Minimal CGWindow code-behind: the XAML defines the window, and this class just constructs it.
 */
using System.Windows;
using System.Windows.Controls;

using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaLsvHistorie.xaml
    /// </summary>
    public partial class diaLSVHistorie : CGWindow {
        /// <summary>
        /// Loads the layout declared in XAML.
        /// </summary>
        public diaLSVHistorie() {
            InitializeComponent();
        }
    }
}
