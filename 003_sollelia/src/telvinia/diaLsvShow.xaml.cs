/*
 * CGWindow dialog code-behind that adds nothing beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaLsvShow.xaml
    /// </summary>
    public partial class diaLSVShow : CGWindow {

        /// <summary>
        /// InitializeComponent creates the XAML elements and wires them to this class.
        /// </summary>
        public diaLSVShow() {
            InitializeComponent();
        }


    }
}
