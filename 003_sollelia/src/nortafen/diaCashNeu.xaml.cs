/*
 * WPF window derived from CGWindow whose only code loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using cg = CGSql;
using CGSql;
using CGZSql;
using allebex;

namespace sollelia.nortafen {
    public partial class diaCashNeu : CGWindow {
        public diaCashNeu() {
            // Creates the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
