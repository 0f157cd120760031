/*
 * CGWindow dialog class with only a constructor, which loads its XAML.
 */
using System.Windows;
using static System.Net.Mime.MediaTypeNames;

using allebex;


namespace sollelia.telvinia {
    /// <summary>
    /// Interaktionslogik für diaPrintDiv.xaml
    /// </summary>
    public partial class diaPrintDiv :CGWindow{
        /// <summary>
        /// InitializeComponent parses the XAML and attaches the named controls.
        /// </summary>
        public diaPrintDiv() {
           InitializeComponent();
         }

    }
}
