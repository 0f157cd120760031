/*
 * CGWindow subclass whose visible content is defined solely in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für DiaLoginKIM15.xaml
    /// </summary>
    public partial class DiaLoginKIM15 : CGWindow
    {
        public DiaLoginKIM15()
        {
            // Parses the XAML and attaches its element tree to this window.
            InitializeComponent();
        }
    }
}
