/*
 * Turns delimited text into multi-line text by replacing each occurrence of the converter
 * parameter with a newline; for example, "a;b;c" with parameter ";" becomes three lines.
 */
using System;

using System.Windows;
using System.Windows.Data;
using System.Globalization;


namespace allebex
{
  public class CGStringToListConverter : IValueConverter
  {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string s = value as string;
      string p = parameter as string;
      if (!string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(p))
      {
        s = s.Replace(p, "\n");
        return s;
      }
      // UnsetValue makes the binding fall back to its FallbackValue or the property default.
      return DependencyProperty.UnsetValue;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }

  }

}
