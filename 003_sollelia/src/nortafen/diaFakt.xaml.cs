/*
 * WPF window derived from CGWindow; the constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using cg = CGSql;
using CGSql;
using CGZSql;
using allebex;
using Emoji.Wpf;

namespace sollelia.nortafen {
    public partial class diaFakt : CGWindow {
        public diaFakt() {
            // Must come before any use of controls named in the XAML.
            InitializeComponent();
        }
    }
}
