using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace allebex
{
    /***********************************************************************************************/
    /*** Class CGButtonContent: ********************************************************************/
    /***********************************************************************************************/
    /// <summary>
    /// Builds a button's content from Image, Text2 (a small line above) and Text, side by side or
    /// stacked as Orientation says, and keeps it up to date. Content set in markup is left alone.
    /// </summary>
    public class CGButtonContent
    {
        #region Properties and event
        public static readonly DependencyProperty ButtonClassProperty = DependencyProperty.RegisterAttached("ButtonClass", typeof(CGButtonClass), typeof(CGButtonContent), new FrameworkPropertyMetadata(CGButtonClass.None));
        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text", typeof(string), typeof(CGButtonContent), new FrameworkPropertyMetadata(null, OnContentChanged));
        public static readonly DependencyProperty Text2Property = DependencyProperty.RegisterAttached("Text2", typeof(string), typeof(CGButtonContent), new FrameworkPropertyMetadata(null, OnContentChanged));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.RegisterAttached("Image", typeof(string), typeof(CGButtonContent), new FrameworkPropertyMetadata(null, OnContentChanged));
        public static readonly DependencyProperty ModuleProperty = DependencyProperty.RegisterAttached("Module", typeof(string), typeof(CGButtonContent), new FrameworkPropertyMetadata(null, OnContentChanged));
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.RegisterAttached("Orientation", typeof(Orientation), typeof(CGButtonContent), new FrameworkPropertyMetadata(Orientation.Horizontal, OnContentChanged));
        public static readonly DependencyProperty ImageSizeProperty = DependencyProperty.RegisterAttached("ImageSize", typeof(Size), typeof(CGButtonContent), new FrameworkPropertyMetadata(Size.Empty, OnContentChanged));
        public static readonly RoutedEvent CGButtonClickedEvent = EventManager.RegisterRoutedEvent("CGButtonClicked", RoutingStrategy.Bubble, typeof(CGButtonClickedEventHandler), typeof(CGButtonContent));

        /// <summary>
        /// The helper of each owner, so the property callbacks find it.
        /// </summary>
        private static readonly DependencyProperty ContentHelperProperty = DependencyProperty.Register("ContentHelper", typeof(CGButtonContent), typeof(CGButtonContent));

        /// <summary>
        /// Symbol size in the Kaskade theme when no ImageSize is set.
        /// </summary>
        public static double DefaultImageSize = 16;

        /// <summary>
        /// The control name that stands for each button class, indexed by its value; None has none.
        /// Example: Save gives "CGBITBTN_SAVE", CTRL_S gives "CGBITBTN_CTRL_S". The native classes
        /// past Minimize, Cancel (58) and the commands SAVE_AS, OPEN and FIND (59 to 61), have none.
        /// </summary>
        public static readonly string[] Names = Enum.GetNames(typeof(CGButtonClass)).Select(n => n == "None" ? null : "CGBITBTN_" + n.ToUpperInvariant()).Concat(new string[4]).ToArray();

        private static FontFamily m_SymbolFont;
        #endregion

        private readonly ContentControl m_Owner;
        private StackPanel m_Panel;
        private CGImage m_Image;
        private TextBlock m_Text;
        private TextBlock m_Text2;

        public CGButtonContent(ContentControl owner)
        {
            m_Owner = owner;
            owner.SetValue(ContentHelperProperty, this);
        }

        public void Initialize()
        {
            if (m_Owner.Content != null)
                return;
            m_Image = new CGImage();
            m_Text2 = new TextBlock { FontSize = m_Owner.FontSize * 0.8, HorizontalAlignment = HorizontalAlignment.Center };
            m_Text = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };
            StackPanel texts = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            texts.Children.Add(m_Text2);
            texts.Children.Add(m_Text);
            m_Panel = new StackPanel();
            m_Panel.Children.Add(m_Image);
            m_Panel.Children.Add(texts);
            m_Owner.Content = m_Panel;
            Update();
            IsEnabledChanged();
        }

        /// <summary>
        /// A disabled button shows its image dimmed; the button's template greys the text.
        /// </summary>
        public void IsEnabledChanged()
        {
            if (m_Image != null)
                m_Image.Opacity = m_Owner.IsEnabled ? 1 : 0.5;
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CGButtonContent content = d.GetValue(ContentHelperProperty) as CGButtonContent;
            if (content != null)
                content.Update();
        }

        private void Update()
        {
            if (m_Panel == null)
                return;
            m_Panel.Orientation = (Orientation)m_Owner.GetValue(OrientationProperty);
            // Only a locally set size reaches the image, as CGImage reads only its local value.
            object size = m_Owner.ReadLocalValue(ImageSizeProperty);
            if (size is Size imageSize)
            {
                m_Image.SetValue(ImageSizeProperty, imageSize);
                m_Image.Width = imageSize.Width;
                m_Image.Height = imageSize.Height;
            }
            m_Image.Module = (string)m_Owner.GetValue(ModuleProperty);
            m_Image.Image = (string)m_Owner.GetValue(ImageProperty);
            m_Image.Visibility = string.IsNullOrEmpty(m_Image.Image) ? Visibility.Collapsed : Visibility.Visible;
            SetText(m_Text, (string)m_Owner.GetValue(TextProperty));
            SetText(m_Text2, (string)m_Owner.GetValue(Text2Property));
        }

        private static void SetText(TextBlock textBlock, string text)
        {
            textBlock.Text = text;
            textBlock.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        }

        #region Static helpers
        public static void SetImageSize(CGButton button, Size size)
        {
            button.SetValue(ImageSizeProperty, size);
        }

        /// <summary>
        /// An image given as one character of the symbol font's private use area (U+E000 to U+F8FF)
        /// is that symbol, drawn at the default size.
        /// </summary>
        public static bool GetSymbol(string image, out char symbol, out bool large)
        {
            symbol = image.Length == 1 ? image[0] : '\0';
            large = false;
            return symbol >= '\uE000' && symbol <= '\uF8FF';
        }

        public static FontFamily GetSymbolFont()
        {
            return m_SymbolFont ?? (m_SymbolFont = new FontFamily("Segoe MDL2 Assets"));
        }

        /// <summary>
        /// A theme may colour a symbol by the resource "Image_{image}_Foreground"; null leaves the
        /// image its normal foreground.
        /// </summary>
        public static Brush GetImageBrush(CGImage img, string image)
        {
            return img.TryFindResource("Image_" + image + "_Foreground") as Brush;
        }
        #endregion
    }
}
