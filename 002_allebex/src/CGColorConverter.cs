using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace allebex
{
    /// <summary>
    /// A cell value that names a CGColor, by number or by name, becomes that colour's brush;
    /// any other value leaves the target its own value.
    /// </summary>
    public class CGColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CGColor color;
            if (Enum.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), out color))
                return CGHelper.GetCGColor(color);
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The first value is the row's colour column, converted as CGColorConverter does; where it
    /// names no colour, the second value (the base style's own binding), if any, is used.
    /// </summary>
    public class CGListBoxColorConverter : IMultiValueConverter
    {
        private readonly CGColorConverter m_Converter = new CGColorConverter();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object brush = m_Converter.Convert(values[0], targetType, parameter, culture);
            if (brush == DependencyProperty.UnsetValue && values.Length > 1)
                return values[1];
            return brush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
