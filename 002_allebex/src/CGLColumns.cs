/*
 * Defines GridView column types that turn an assigned DisplayMemberBinding into a cell template.
 * Each subclass of CGGridViewColumn intercepts the change of DisplayMemberBinding and builds a
 * FrameworkElementFactory for its cell element: a check box, text block, image, marker, traffic
 * light, border or emoji text. It binds that element to the given binding, passes it to
 * CGHelper.CreateGridViewColumnTemplate to get the new CellTemplate, and then clears
 * DisplayMemberBinding. The base column adds showing and hiding by width. Two converters split an
 * emoji string into shown text and tooltip, and a third maps a string to Visibility.
 */
namespace allebex {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Base for the grid columns below; adds IsVisible, which defaults to true. A hidden column
    /// has width 0, so its header and cells take no room; shown again, it gets back its width.
    /// </summary>
    public class CGGridViewColumn : GridViewColumn {
        /// <summary>
        /// Width saved when the column is hidden and put back when it is shown. It starts at 0 and
        /// is written only in the hiding branch below.
        /// </summary>
        private double visibleWidth;
        public CGGridViewColumn() {
        }
        public bool IsVisible {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(CGGridViewColumn), new PropertyMetadata(true, OnIsVisibleChanged));
        /// <summary>
        /// Runs only when IsVisible actually changes, so hiding twice in a row cannot overwrite the
        /// saved width with 0. Example: at width 120, hiding stores 120 and sets Width to 0;
        /// showing sets Width back to 120.
        /// </summary>
        private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CGGridViewColumn column = (CGGridViewColumn)d;
            if ((bool)e.NewValue) {
                column.Width = column.visibleWidth;
            }
            else {
                // NaN (automatic width) is kept as well and comes back as automatic width.
                column.visibleWidth = column.Width;
                column.Width = 0;
            }
        }
    }

    /// <summary>
    /// Check box column. The bound member drives IsChecked, and a copy of the same binding, passed
    /// through CGNotNullToVisibilityConverter, drives the check box's Visibility.
    /// </summary>
    public class CGGridViewCheckBoxColumn : CGGridViewColumn {
        public CGGridViewCheckBoxColumn() {
        }
        /// <summary>
        /// Acts only on a non-null DisplayMemberBinding. The cell template is built from it and
        /// then DisplayMemberBinding is cleared, because a GridView cell uses DisplayMemberBinding
        /// in preference to CellTemplate. Clearing re-enters this method with null, which goes on
        /// to the base; the early return keeps the base from seeing the non-null value.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                BindingBase binding = DisplayMemberBinding;
                if (binding != null) {
                    FrameworkElementFactory tb = new FrameworkElementFactory(typeof(CheckBox));
                    tb.SetValue(TextBlock.MarginProperty, new Thickness(6, 0, 6, 0));
                    // CGLListView.OnSelectionChanged searches for this name to focus the check box
                    // of the selected row.
                    tb.SetValue(CheckBox.NameProperty, "CGGridViewCheckBoxColumn");
                    tb.SetBinding(CheckBox.IsCheckedProperty, binding);
                    // A copy is needed because the original binding drives IsChecked without a
                    // converter; giving the original this converter would also apply it to
                    // IsChecked.
                    var newBind = CGHelper.CloneBinding(binding) as Binding;
                    newBind.Converter = new CGNotNullToVisibilityConverter();
                    tb.SetBinding(TextBlock.VisibilityProperty, newBind);
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, tb);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Text column. HorizontalAlignment, Margin and BackgroundMemberPath are read only at the
    /// moment DisplayMemberBinding is set, so they must be set before it; later changes do not
    /// rebuild the template.
    /// </summary>
    public class CGGridViewTextBlockColumn : CGGridViewColumn {
        public static readonly DependencyProperty HorizontalAlignmentProperty;
        public static readonly DependencyProperty MarginProperty;
        public static readonly DependencyProperty BackgroundMemberPathProperty;
        static CGGridViewTextBlockColumn() {
            // These are registered without metadata, so the defaults are HorizontalAlignment.Left,
            // an all-zero Thickness and null.
            HorizontalAlignmentProperty = DependencyProperty.Register("HorizontalAlignment", typeof(HorizontalAlignment), typeof(CGGridViewTextBlockColumn));
            MarginProperty = DependencyProperty.Register("Margin", typeof(Thickness), typeof(CGGridViewTextBlockColumn));
            BackgroundMemberPathProperty = DependencyProperty.Register("BackgroundMemberPath", typeof(string), typeof(CGGridViewTextBlockColumn));
        }
        public CGGridViewTextBlockColumn() {
        }
        public CGGridViewTextBlockColumn(HorizontalAlignment halign) {
            HorizontalAlignment = halign;
        }
        public HorizontalAlignment HorizontalAlignment {
            get { return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); }
            set { SetValue(HorizontalAlignmentProperty, value); }
        }
        public Thickness Margin {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }
        public string BackgroundMemberPath {
            get { return (string)GetValue(BackgroundMemberPathProperty); }
            set { SetValue(BackgroundMemberPathProperty, value); }
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                BindingBase binding = DisplayMemberBinding;
                if (binding != null) {
                    FrameworkElementFactory tb = new FrameworkElementFactory(typeof(TextBlock));
                    Thickness margin = this.Margin;
                    // The all-zero default stands for "no margin set" and becomes 6,0,6,0. As a
                    // result, a margin of exactly 0 cannot be chosen, while a value such as
                    // 0,0,1,0 is used as given.
                    if (margin.Equals(new Thickness(0))) {
                      margin = new Thickness(6, 0, 6, 0);
                    }
                    tb.SetValue(TextBlock.MarginProperty, margin);
                    tb.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment);
                    tb.SetBinding(TextBlock.TextProperty, binding);
                    // Only this column passes a member path of its own as the third argument; the
                    // emoji column passes null.
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, tb, BackgroundMemberPath);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }
   
    /// <summary>
    /// Text block whose text is set by CGHelper.SetTextBlockText from the string in Span each time
    /// Span changes, instead of by binding Text directly.
    /// </summary>
    internal class SpanTextBlock : TextBlock {
        public static readonly DependencyProperty SpanProperty = DependencyProperty.Register("Span", typeof(string), typeof(SpanTextBlock), new PropertyMetadata(OnSpanChanged));
        public string Span {
          get { return (string)GetValue(SpanProperty); }
          set { SetValue(SpanProperty, value); }
        }
        /// <summary>
        /// Registered as the change callback of SpanProperty, which is owned by SpanTextBlock, so d
        /// is that type here.
        /// </summary>
        private static void OnSpanChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SpanTextBlock stb = d as SpanTextBlock;
            CGHelper.SetTextBlockText(stb, stb.Span);
        }
    }


    /// <summary>
    /// Like CGGridViewTextBlockColumn with a fixed 6,0,6,0 margin, except that the binding feeds
    /// SpanTextBlock.Span, so cell text goes through CGHelper.SetTextBlockText. HorizontalAlignment
    /// must be set before DisplayMemberBinding.
    /// </summary>
    public class CGGridViewTextBlockColumn2 : CGGridViewColumn {
        public static readonly DependencyProperty HorizontalAlignmentProperty;
        static CGGridViewTextBlockColumn2() {
            HorizontalAlignmentProperty = DependencyProperty.Register("HorizontalAlignment", typeof(HorizontalAlignment), typeof(CGGridViewTextBlockColumn2));
        }
        public CGGridViewTextBlockColumn2() {
        }
        public CGGridViewTextBlockColumn2(HorizontalAlignment halign) {
            HorizontalAlignment = halign;
        }
        public HorizontalAlignment HorizontalAlignment {
            get { return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); }
            set { SetValue(HorizontalAlignmentProperty, value); }
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                BindingBase binding = DisplayMemberBinding;
                if (binding != null) {
                    FrameworkElementFactory tb = new FrameworkElementFactory(typeof(SpanTextBlock));
                    tb.SetValue(TextBlock.MarginProperty, new Thickness(6, 0, 6, 0));
                    tb.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment);
                    tb.SetBinding(SpanTextBlock.SpanProperty, binding);
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, tb);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Image column. The binding feeds CGImage.Image. Module is passed to each cell's CGImage only
    /// if it is not null or empty at the moment DisplayMemberBinding is set.
    /// </summary>
    public class CGGridViewCGImageColumn : CGGridViewColumn {
        public static readonly DependencyProperty ModuleProperty;
        static CGGridViewCGImageColumn() {
            ModuleProperty = DependencyProperty.Register("Module", typeof(string), typeof(CGGridViewCGImageColumn));
        }
        public CGGridViewCGImageColumn() {
        }
        public string Module {
            get { return (string)GetValue(ModuleProperty); }
            set { SetValue(ModuleProperty, value); }
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                BindingBase binding = DisplayMemberBinding;
                if (binding != null) {
                    FrameworkElementFactory image = new FrameworkElementFactory(typeof(CGImage));
                    image.SetValue(Image.MarginProperty, new Thickness(6, 0, 6, 0));
                    string s = this.Module;
                    if (!string.IsNullOrEmpty(s)) {
                        image.SetValue(CGImage.ModuleProperty, s);
                    }
                    image.SetBinding(CGImage.ImageProperty, binding);
                    // Stretch.None shows the image at its own size rather than scaling it to the
                    // cell.
                    image.SetValue(Image.StretchProperty, Stretch.None);
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, image);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Index marker column. The binding feeds CGIndexMarker.Markers, with only a 3-pixel left
    /// margin.
    /// </summary>
    public class CGGridViewCGIndexMarkerColumn : CGGridViewColumn {
        public CGGridViewCGIndexMarkerColumn() {
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                BindingBase binding = DisplayMemberBinding;
                if (binding != null) {
                    FrameworkElementFactory marker = new FrameworkElementFactory(typeof(CGIndexMarker));
                    marker.SetValue(CGIndexMarker.MarginProperty, new Thickness(3, 0, 0, 0));
                    marker.SetBinding(CGIndexMarker.MarkersProperty, binding);
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, marker);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Traffic light column. The binding feeds SelectedIndex, and the light is laid out
    /// horizontally with a 1-pixel margin on every side.
    /// </summary>
    public class CGGridViewCGTrafficLightColumn : CGGridViewColumn {
        public CGGridViewCGTrafficLightColumn() {
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                BindingBase binding = DisplayMemberBinding;
                if (binding != null) {
                    FrameworkElementFactory trafficLight = new FrameworkElementFactory(typeof(CGTrafficLight));
                    trafficLight.SetValue(CGTrafficLight.MarginProperty, new Thickness(1));
                    trafficLight.SetValue(CGTrafficLight.OrientationProperty, Orientation.Horizontal);
                    // A local null Background takes precedence over any style value, so nothing is
                    // painted behind the light and the row background shows through.
                    trafficLight.SetValue(CGTrafficLight.BackgroundProperty, null);
                    trafficLight.SetBinding(CGTrafficLight.SelectedIndexProperty, binding);
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, trafficLight);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Border column. The bound value passes through CGColorConverter and fills the Border's
    /// Background. The converter is set on the assigned binding object itself, not on a copy.
    /// </summary>
    public class CGGridViewBorderColumn : CGGridViewColumn {
        public CGGridViewBorderColumn() {
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                BindingBase binding = DisplayMemberBinding;
                if (binding != null) {
                    FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
                    (binding as Binding).Converter = new CGColorConverter();
                    border.SetValue(TextBlock.MarginProperty, new Thickness(2, 1, 2, 1));
                    border.SetBinding(Border.BackgroundProperty, binding);
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, border);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Emoji column: one bound string feeds both the text and the tooltip through two converters.
    /// DisplayMemberBinding is cast with as Binding, so any other BindingBase, such as a
    /// MultiBinding, is not turned into a template and stays as DisplayMemberBinding.
    /// </summary>
    public class CGGridViewEmojiColumn : CGGridViewColumn {
        public CGGridViewEmojiColumn() {
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e.PropertyName == "DisplayMemberBinding") {
                Binding binding = DisplayMemberBinding as Binding;
                if (binding != null) {
                    FrameworkElementFactory tb = new FrameworkElementFactory(typeof(Emoji.Wpf.TextBlock));
                    tb.SetValue(Emoji.Wpf.TextBlock.MarginProperty, new Thickness(6, 0, 6, 0));
                    tb.SetValue(Emoji.Wpf.TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                    binding.Converter = new EmojiTextConverter();
                    tb.SetBinding(Emoji.Wpf.TextBlock.TextProperty, binding);
                    // Cloned after the text converter is set and then given the tooltip converter,
                    // so the two bindings differ only in their converter.
                    Binding newBinding = CGHelper.CloneBinding(binding) as Binding;
                    newBinding.Converter = new EmojiToolTipConverter();
                    tb.SetBinding(Emoji.Wpf.TextBlock.ToolTipProperty, newBinding);
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, tb, null);
                    DisplayMemberBinding = null;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// Shown text is the part before the first '\x0001' character, passed through
    /// CGHelper.UndoEncodingMistake. A string without that character, or an empty string, is
    /// returned unchanged without calling the helper, and a non-string value gives null.
    /// </summary>
    class EmojiTextConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            string s = value as string;
            if (!string.IsNullOrEmpty(s)) {
                int i1 = s.IndexOf('\x0001');
                if (i1 >= 0) {
                    s = CGHelper.UndoEncodingMistake(s.Substring(0, i1));
                }
            }
            return s;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Tooltip is the part after the first '\x0001' character. For example, "ab\x0001cd" gives "cd"
    /// and "ab\x0001" gives an empty string; without the separator, the whole string becomes the
    /// tooltip.
    /// </summary>
    class EmojiToolTipConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            string s = value as string;
            if (!string.IsNullOrEmpty(s)) {
                int i1 = s.IndexOf('\x0001');
                if (i1 >= 0) {
                    s = s.Substring(i1 + 1);
                }
            }
            return s;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Visible only for the exact string "True"; "true", "False", an empty string and null all give
    /// Collapsed.
    /// </summary>
    public class CGStringToVisibiltyConverter : IValueConverter {
        public System.Object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var fieldContent = (string)value;
            if (string.IsNullOrEmpty(fieldContent) || fieldContent != "True") {
                return Visibility.Collapsed;
            }
            else {
                return Visibility.Visible;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
