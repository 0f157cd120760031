/*
 * CGWindow dialog named diaPHRManagement; its XAML x:Class must name this class for the parts to
 * merge.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für DiaPHRManagement.xaml
    /// </summary>
    public partial class diaPHRManagement : CGWindow
    {
        public diaPHRManagement()
        {
            // Builds the window content from the markup.
            InitializeComponent();
        }
    }
}
