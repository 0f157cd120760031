/*
 * Window on CGWindow whose constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für diaMedikationsplan.xaml
    /// </summary>
    public partial class diaMedikationsplan : CGWindow
    {
        public diaMedikationsplan()
        {
            // Builds the markup-defined element tree.
            InitializeComponent();
        }
    }
}
