/*
 * Adds a CGFontSize dependency property to TextBlock and leaves the applying of the size step to
 * CGHelper.
 */
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// TextBlock with the CG font size steps.
    /// </summary>
    public class CGTextBlock : TextBlock
    {
        /// <summary>
        /// Default is Normal. The callback fires only when the effective value changes, so a block
        /// that stays at Normal never calls CGHelper.OnCGFontSizeChanged.
        /// </summary>
        public static readonly DependencyProperty CGFontSizeProperty =
                    DependencyProperty.Register("CGFontSize", typeof(CGFontSize), typeof(CGTextBlock),
                                                new PropertyMetadata(CGFontSize.Normal, new PropertyChangedCallback(CGHelper.OnCGFontSizeChanged)));

        public CGFontSize CGFontSize
        {
            get { return (CGFontSize)GetValue(CGFontSizeProperty); }
            set { SetValue(CGFontSizeProperty, value); }
        }
    }
}
