/*
 * Code-behind of a CGWindow dialog whose controls are defined entirely in XAML.
 */
using System.Windows;
using System.Windows.Controls;

using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaLsvAdjust.xaml
    /// </summary>
    public partial class diaLSVAdjust : CGWindow {

        /// <summary>
        /// The constructor only loads the XAML markup.
        /// </summary>
        public diaLSVAdjust() {
            InitializeComponent();
        }


    }
}
