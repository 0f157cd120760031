/*
 * CGWindow-based window whose code-behind does nothing except build its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using Xceed.Wpf.DataGrid;
using System.Windows.Threading;

namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaktionslogik für diaPHRManagement3.xaml
    /// </summary>
    public partial class diaPHRManagement3 : CGWindow
    {
        public diaPHRManagement3()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }

    }
}
