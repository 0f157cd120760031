/*
 * Converts a bound value to a selected index and back. An int passes through, non-empty text is
 * parsed as an integer, and anything else gives -1, meaning no selection. Converting back returns
 * the index as text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Effects;

using System.Globalization;
using System.Windows.Markup;
using Xceed.Wpf.DataGrid;

namespace allebex
{
  public class CGLXceedSelectedIndexConverter : IValueConverter
  {
    public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      if (value is int)
      {
        return value;
      }

      string s = value as string;
      if (!string.IsNullOrEmpty(s))
      {
        return System.Convert.ToInt32(s);
      }
      return -1;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value.ToString();
    }
  }
}
