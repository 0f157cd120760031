/*
 * Defines a window, derived from CGWindow, whose constructor only loads the layout declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1stddia
{
    /// <summary>
    /// Ueberweisungsformular gemäß Kassenarztrichtlinien
    /// </summary>
    public partial class DiaUeberweisung1 : CGWindow
    {
        public DiaUeberweisung1()
        {
            // Builds the XAML elements; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
