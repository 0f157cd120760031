/*
 * A CGWindow subclass whose constructor only builds the content declared in its XAML.
 */
#pragma warning disable CS8625, CS0414, CS8632, CS1998
using System.Windows;
using allebex;
namespace sollelia.z1todo {
    /// <summary>
    /// diaPStatusPlus.xaml の相互作用ロジック
    /// </summary>
    public partial class diaPStatusPlus : CGWindow {
        public diaPStatusPlus() {
            // Named XAML elements stay unset until this call returns.
            InitializeComponent();
        }
    }
}
