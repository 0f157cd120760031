// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit): ColorPicker, a WPF ComboBox of the named colours.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : ComboBox
    {
        private Color? m_SelectedColor;

        public ColorPicker()
        {
            foreach (var p in typeof(Colors).GetProperties())
                Items.Add(new Rectangle { Width = 16, Height = 16, Fill = new SolidColorBrush((Color)p.GetValue(null, null)), ToolTip = p.Name });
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
                SelectedItem = Items.OfType<Rectangle>().FirstOrDefault(r => ((SolidColorBrush)r.Fill).Color == value);
                SelectedColorChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<Color?>(old, value));
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is Rectangle r)
                SelectedColor = ((SolidColorBrush)r.Fill).Color;
        }
    }
}
