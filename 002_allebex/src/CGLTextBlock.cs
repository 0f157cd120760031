/*
 * Shows a string in a templated TextBlock and keeps it current as Text changes. A change of Text
 * and the applying of the template both end in ShowText, which finds the part named
 * PART_ContentHost and hands it the value through CGHelper. A Text set before the template exists
 * waits until OnApplyTemplate. TextWrapping, TextAlignment and LabelText are only stored as
 * dependency properties; no code here reads them. A change of CGFontSize goes to CGHelper, which
 * receives the control as its sender.
 */
using System.Windows;
using System.Windows.Controls;


namespace allebex
{
    /***********************************************************************************************/
    /*** Class CGLTextBlock: ***********************************************************************/
    /***********************************************************************************************/
    public class CGLTextBlock : ContentControl
    {

        #region Properties and associated event handlers:

        /// <summary>
        /// Each identifier is set once in the static constructor, before any instance exists.
        /// </summary>
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty TextWrappingProperty;
        public static readonly DependencyProperty TextAlignmentProperty;
        public static readonly DependencyProperty LabelTextProperty;
        public static readonly DependencyProperty CGFontSizeProperty;

        static CGLTextBlock()
        {
            // Text and LabelText default to null and the enums to their zero value; a change of
            // Text is shown in the part at once.
            TextProperty = DependencyProperty.Register("Text",
                                                       typeof(string), typeof(CGLTextBlock),
                                                       new PropertyMetadata(new PropertyChangedCallback(OnTextChanged)));
            TextWrappingProperty = DependencyProperty.Register("TextWrapping",
                                                               typeof(TextWrapping), typeof(CGLTextBlock));
            TextAlignmentProperty = DependencyProperty.Register("TextAlignment",
                                                                typeof(TextAlignment), typeof(CGLTextBlock));
            LabelTextProperty = DependencyProperty.Register("LabelText",
                                                            typeof(string), typeof(CGLTextBlock));
            // CGFontSize starts as Normal, and each change calls CGHelper.OnCGFontSizeChanged with
            // this control as its DependencyObject argument.
            CGFontSizeProperty = DependencyProperty.Register("CGFontSize",
                                                             typeof(CGFontSize), typeof(CGLTextBlock),
                                                             new PropertyMetadata(CGFontSize.Normal,
                                                                                  new PropertyChangedCallback(CGHelper.OnCGFontSizeChanged)));

            // Keys the default style to this type rather than to ContentControl, so the theme
            // template that supplies PART_ContentHost is the one applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLTextBlock), new FrameworkPropertyMetadata(typeof(CGLTextBlock)));
        }

        // Shows the latest Text in the part, formatted or plain, set there directly: an Inlines
        // change sets the part's own Text, which cuts the template's {TemplateBinding Text}.
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CGLTextBlock).ShowText();
        }

        #endregion

        #region Properties

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public CGFontSize CGFontSize
        {
            get { return (CGFontSize)GetValue(CGFontSizeProperty); }
            set { SetValue(CGFontSizeProperty, value); }
        }

        #endregion

        /// <summary>
        /// Gives callers the inner TextBlock. ApplyTemplate runs first to build the visual tree, so
        /// the lookup can succeed before the control is first laid out. The result is null when the
        /// template has no TextBlock named PART_ContentHost.
        /// </summary>
        public TextBlock GetTextBlock()
        {
            ApplyTemplate();
            return Template.FindName("PART_ContentHost", this) as TextBlock;
        }

        // Text set before the template was applied.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ShowText();
        }

        /// <summary>
        /// Before the template is applied, GetTemplateChild returns null. The null check then turns
        /// a Text change into a no-op, and OnApplyTemplate shows that value later.
        /// </summary>
        private void ShowText()
        {
            TextBlock part = GetTemplateChild("PART_ContentHost") as TextBlock;
            if (part != null)
                CGHelper.SetTextBlockText(part, Text);
        }
    }




}
