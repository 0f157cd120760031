/*
 * CGWindow subclass whose only code loads its XAML layout on construction.
 */
using System.Windows;
using System.Windows.Controls;

using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaLsvShowSepa.xaml
    /// </summary>
    public partial class DiaLsvShowSepa : CGWindow {

        /// <summary>
        /// Named elements from the XAML are usable only after this call.
        /// </summary>
        public DiaLsvShowSepa() {
            InitializeComponent();
        }


    }
}
