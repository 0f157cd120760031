/*
 * CGWindow subclass whose constructor only builds the XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für diaNotfalldaten.xaml
    /// </summary>
    public partial class diaNotfalldaten : CGWindow
    {
        public diaNotfalldaten()
        {
            // Creates the element tree from the markup.
            InitializeComponent();
        }
    }
}
