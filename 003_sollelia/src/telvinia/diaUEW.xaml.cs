/*
 * Code-behind of a CGWindow dialog; its initialization region holds only the constructor.
 */
using System.Windows;
using System.Windows.Controls;

using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaUEW.xaml
    /// </summary>
    public partial class diaUEW : CGWindow {
        #region Initialisierung
        /// <summary>
        /// Builds the window from its XAML via InitializeComponent.
        /// </summary>
        public diaUEW() {
            InitializeComponent();
        }
  
        #endregion

    }
}
