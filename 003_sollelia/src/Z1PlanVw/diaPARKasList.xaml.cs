/*
 * Code-behind for a WPF window derived from CGWindow; the constructor only loads its XAML layout.
 */
namespace sollelia.Z1PlanVw {
    using System.Windows;
    using System.Windows.Controls;
    using cg = global::allebex;

    public partial class diaPARKasList : cg.CGWindow {
        public diaPARKasList() {
            InitializeComponent();
        }
    }
}
