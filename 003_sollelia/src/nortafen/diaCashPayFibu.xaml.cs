/*
 * WPF window derived from CGWindow with no code beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using cg = CGSql;
using CGSql;
using CGZSql;
using allebex;
using cmm = sollelia.cmm;
using sollelia;
namespace sollelia.nortafen {
    public partial class diaCashPayFibu : CGWindow {
        public diaCashPayFibu() {
            // Named controls from the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
