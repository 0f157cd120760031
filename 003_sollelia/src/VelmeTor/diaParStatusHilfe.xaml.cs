/*
 * Window code-behind that only loads its XAML layout; all other behaviour comes from CGWindow and
 * the markup.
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
    /// <summary>
    /// Interaction logic for diaPARstatusHilfe.xaml
    /// </summary>
    public partial class diaPARStatusHilfe : CGWindow
    {
        public diaPARStatusHilfe()
        {
            InitializeComponent();
        }
    }
}
