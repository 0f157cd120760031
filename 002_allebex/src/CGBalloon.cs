/*
 * Defines a templated control with two string dependency properties, Title and Text, for its
 * default style to bind; the static constructor points WPF at that style in the assembly's generic
 * theme.
 */
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// A hint with a title line above its text.
    /// </summary>
    public class CGBalloon : Control
    {
        /// <summary>
        /// Both are registered without metadata, so they default to null and have no change
        /// callback.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CGBalloon));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(CGBalloon));

        static CGBalloon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGBalloon), new FrameworkPropertyMetadata(typeof(CGBalloon)));
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
