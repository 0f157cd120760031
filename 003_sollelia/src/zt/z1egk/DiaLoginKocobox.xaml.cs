/*
 * Code-behind holding only a constructor that loads this window's XAML definition.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für DiaLoginKocobox.xaml
    /// </summary>
    public partial class DiaLoginKocobox : CGWindow
    {
        public DiaLoginKocobox()
        {
            // Connects XAML-named elements to their fields on this instance.
            InitializeComponent();
        }
    }
}
