/*
 * Window code-behind that only loads its XAML layout in the constructor; behaviour comes from
 * CGWindow and markup.
 */
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CGS;
using allebex;

namespace sollelia.VelmeTor
{
    public partial class diaUPTAltPlanUpt : CGWindow
    {
        public diaUPTAltPlanUpt()
        {
            InitializeComponent();
        }
    }
}
