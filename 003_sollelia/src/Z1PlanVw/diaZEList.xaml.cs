/*
 * Code-behind for a WPF window based on CGWindow; its only logic is a constructor that builds the
 * window from its XAML markup.
 */
using cgMO;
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
    /// Interaktionslogik für diaZEList.xaml
    /// </summary>
    public partial class diaZEList : CGWindow
    {
        public diaZEList()
        {
            // Named markup elements stay null until this runs.
            InitializeComponent();
        }


    }
}
