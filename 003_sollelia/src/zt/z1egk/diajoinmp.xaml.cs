/*
 * Class diaJoinMP derives from CGWindow; its code-behind only loads the XAML, which must declare
 * x:Class diaJoinMP.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using System.Xml.XPath;
using Xceed.Wpf.DataGrid;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;


namespace sollelia.zt.z1egk
{
    /// <summary>
    /// Interaction logic for diaJoinMP.xaml
    /// </summary>
    public partial class diaJoinMP : CGWindow
    {
        public diaJoinMP()
        {
            // Creates the declared controls and assigns named fields.
            InitializeComponent();
        }
    }
}
