/*
 * Code-behind for a WPF window built on CGWindow; all of its layout comes from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für DiaRatenListe.xaml
    /// </summary>
    public partial class DiaRatenListe : CGWindow {
        
        /// <summary>
        /// Loads the XAML layout via InitializeComponent.
        /// </summary>
        public DiaRatenListe() {
            InitializeComponent();
        }

    }
}
