/*
 * ToggleButton whose static constructor points the default style lookup at CGToggleSwitch, giving
 * it its own theme template.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace allebex
{
    public class CGToggleSwitch : ToggleButton
    {
        static CGToggleSwitch()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGToggleSwitch), new FrameworkPropertyMetadata(typeof(CGToggleSwitch)));
        }
    }
}
