/*
 * WPF window based on CGWindow that adds no logic of its own beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using cg = CGSql;
using CGSql;
using CGZSql;
using allebex;

namespace sollelia.nortafen {
    public partial class diaCashEdit : CGWindow {
        public diaCashEdit() {
            // Creates the controls declared in XAML, so it has to run before anything touches
            // them.
            InitializeComponent();
        }
    }
}
