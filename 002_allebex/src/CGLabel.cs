/*
 * Points CGLabel's default style at its own type key.
 */
using System.Windows;

namespace allebex {
	public class CGLabel : System.Windows.Controls.Label {
    static CGLabel() {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLabel), new FrameworkPropertyMetadata(typeof(CGLabel)));
    }
	}
}
