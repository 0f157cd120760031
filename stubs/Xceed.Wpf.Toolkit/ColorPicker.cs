// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit): ColorPicker, a WPF ComboBox of the named colours.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : ComboBox
    {
        private Color? m_SelectedColor;

        public ColorPicker()
        {
            // The items are brushes drawn as swatches by the item template, so the closed box shows
            // the selected one too.
            var swatch = new FrameworkElementFactory(typeof(Rectangle));
            swatch.SetValue(WidthProperty, 16.0);
            swatch.SetValue(HeightProperty, 16.0);
            swatch.SetBinding(Shape.FillProperty, new Binding());
            ItemTemplate = new DataTemplate { VisualTree = swatch };
            foreach (var p in typeof(Colors).GetProperties())
                Items.Add(new SolidColorBrush((Color)p.GetValue(null, null)));
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged;

        public bool IsOpen { get { return IsDropDownOpen; } }

        public Color? SelectedColor
        {
            get { return m_SelectedColor; }
            set
            {
                if (m_SelectedColor == value)
                    return;
                Color? old = m_SelectedColor;
                m_SelectedColor = value;
                SolidColorBrush brush = Items.OfType<SolidColorBrush>().FirstOrDefault(b => b.Color == value);
                // A colour outside the named ones joins the list.
                if (brush == null && value.HasValue)
                    Items.Add(brush = new SolidColorBrush(value.Value));
                SelectedItem = brush;
                SelectedColorChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<Color?>(old, value));
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is SolidColorBrush brush)
                SelectedColor = brush.Color;
        }
    }
}
