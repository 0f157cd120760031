/*
 * Dialog window deriving from CGWindow whose constructor only loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für DiaLoginComfort.xaml
    /// </summary>
    public partial class DiaLoginComfort : CGWindow
    {
        public DiaLoginComfort()
        {
            // Creates the controls declared in the XAML and assigns named fields.
            InitializeComponent();
        }
    }
}
