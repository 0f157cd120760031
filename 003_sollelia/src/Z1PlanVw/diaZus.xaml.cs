/*
 * Code-behind for another WPF window based on CGWindow, with no logic beyond loading its XAML
 * layout in the constructor.
 */
using allebex;
using System.Windows;
using System.Windows.Controls;

using System.Printing;
using System.Drawing.Imaging;
using sysalin = cgMO.clsGlobalFunctions;
using System.Drawing.Printing;
using System.DirectoryServices;
using Xceed.Wpf.Toolkit;
using cgMO.Mappen;
using System.Data.SqlClient;
using System.Windows.Media.Animation;

namespace sollelia.Z1PlanVw
{
    /// <summary>
    /// Interaktionslogik für diaZus.xaml
    /// </summary>
    public partial class diaZus : CGWindow
    {
        public diaZus()
        {
            // Loads the markup and assigns the fields for its named elements.
            InitializeComponent();
        }
    }
}
