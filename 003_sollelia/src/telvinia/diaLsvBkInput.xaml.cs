/*
 * Dialog window class on CGWindow; its content is declared in the XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using allebex;

namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaLsvBkInput.xaml
    /// </summary>
    public partial class diaLSVBkInput : CGWindow {
 
        /// <summary>
        /// InitializeComponent builds the declared controls before anything else can use them.
        /// </summary>
        public diaLSVBkInput() {
            InitializeComponent();
        }

    }
}
