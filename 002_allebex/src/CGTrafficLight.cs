/*
 * A three-item list box whose items are the lamp colours looked up from CGHelper, drawn by its own
 * default style, with an Orientation property for that style to lay the lamps out.
 */
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// Three lamps, red, yellow and green (SelectedIndex 0, 1, 2); the selected one is lit.
    /// </summary>
    public class CGTrafficLight : ListBox
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(CGTrafficLight), new FrameworkPropertyMetadata(Orientation.Vertical));

        static CGTrafficLight()
        {
            // Points the default style key at this type, so the theme's CGTrafficLight style
            // replaces the plain ListBox look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGTrafficLight), new FrameworkPropertyMetadata(typeof(CGTrafficLight)));
        }

        public CGTrafficLight()
        {
            Items.Add(CGHelper.GetCGColor(CGColor.Stat_AmpelRot_Background));
            Items.Add(CGHelper.GetCGColor(CGColor.Stat_AmpelGelb_Background));
            Items.Add(CGHelper.GetCGColor(CGColor.Stat_AmpelGruen_Background));
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
    }
}
