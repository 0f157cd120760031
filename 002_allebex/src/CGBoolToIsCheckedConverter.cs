/*
 * Converts between text and nullable booleans for WPF bindings. When used as a markup extension,
 * it hands out one shared instance.
 */
using System;

using System.Windows;
using System.Windows.Data;
using System.Globalization;


using System.Windows.Markup;
using Xceed.Wpf.DataGrid;

namespace allebex
{
  public sealed class CGBoolToIsCheckedConverter : MarkupExtension, IValueConverter
  {
    private static CGBoolToIsCheckedConverter _converter;

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return _converter ?? (_converter = new CGBoolToIsCheckedConverter());
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string s = value as string;
      bool parsedValue;

      // Only text that bool.TryParse accepts, such as "True" or "false", gives a bool. Null,
      // empty, non-string or other text gives null.
      if (!string.IsNullOrEmpty(s))
      {
        if (bool.TryParse(s, out parsedValue)) return parsedValue;
      }
      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Null stays null, and true goes back as "True" via ToString.
      return value == null ? null : value.ToString();
    }
  }
}
