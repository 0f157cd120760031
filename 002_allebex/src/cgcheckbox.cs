/*
 * CheckBox subclass with a default style keyed to its own type and a bool IsButtonRight dependency
 * property, which defaults to false and has no change callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    public class CGCheckBox : CheckBox
    {
        // Using a DependencyProperty as the backing store for IsButtonRight.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsButtonRightProperty = DependencyProperty.Register("IsButtonRight", typeof(bool), typeof(CGCheckBox));
        static CGCheckBox()
        {
            // Without this override the control would keep CheckBox's default style instead of
            // looking up one keyed to CGCheckBox.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CGCheckBox), new FrameworkPropertyMetadata(typeof(CGCheckBox)));
        }
        
        /// <summary>
        /// Only stores the value; styles, templates and bindings can read it to change how the
        /// control is drawn.
        /// </summary>
        public bool IsButtonRight
        {
            get
            {
                return (bool)GetValue(IsButtonRightProperty);
            }
            set
            {
                SetValue(IsButtonRightProperty, value);
            }
        }
    }
}
