/*
 * Dialog window on CGWindow; the constructor only loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für diaLoginOrga.xaml
    /// </summary>
    public partial class diaLoginOrga : CGWindow
    {
        public diaLoginOrga()
        {
            // Instantiates the declared controls so named fields become usable.
            InitializeComponent();
        }
    }
}
