/*
 * Declares a WPF window that adds no behavior beyond loading its layout from markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

using allebex;

namespace sollelia.z1wpftest {
  /// <summary>
  /// Interaction logic for DiaTouch1.xaml
  /// </summary>
  public partial class DiaTouch1 : Window {

    public DiaTouch1() {
      // Loads the window's XAML markup; named elements stay null until this call returns.
      InitializeComponent();
    }
  }
}
