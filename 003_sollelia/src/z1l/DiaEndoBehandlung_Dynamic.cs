/*
 * A WPF Grid whose constructor builds its content from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

#pragma warning disable 1591
namespace sollelia.z1l {
    public partial class DiaEndoBehandlung_Dynamic : Grid {

        public DiaEndoBehandlung_Dynamic() {
            // Without this call, the children declared in XAML are never created.
            this.InitializeComponent();

        }
    }
}
