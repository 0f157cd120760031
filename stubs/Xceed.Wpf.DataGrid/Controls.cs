// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid.Controls): MultiColumnComboBox, a WPF
// ComboBox that shows each item's values side by side.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid.Controls
{
    public class MultiColumnComboBox : ComboBox
    {
        static MultiColumnComboBox()
        {
            var values = new FrameworkElementFactory(typeof(ItemsControl));
            values.SetBinding(ItemsControl.ItemsSourceProperty, new Binding());
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            values.SetValue(ItemsControl.ItemsPanelProperty, new ItemsPanelTemplate(panel));
            var value = new FrameworkElementFactory(typeof(TextBlock));
            value.SetBinding(TextBlock.TextProperty, new Binding());
            value.SetValue(MarginProperty, new Thickness(0, 0, 8, 0));
            values.SetValue(ItemsControl.ItemTemplateProperty, new DataTemplate { VisualTree = value });
            // Each item is itself the ItemsSource of a horizontal row of values, unlike Xceed's
            // control, which drops down a grid with column headers.
            ItemTemplateProperty.OverrideMetadata(typeof(MultiColumnComboBox), new FrameworkPropertyMetadata(new DataTemplate { VisualTree = values }));
        }
    }
}
