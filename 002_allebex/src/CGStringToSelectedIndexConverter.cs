/*
 * Converts between a stored index string and a selected index, with one shared instance for markup
 * use.
 */
using System;

using System.Windows;
using System.Windows.Data;
using System.Globalization;


using System.Windows.Markup;
using Xceed.Wpf.DataGrid;


namespace allebex
{
  public sealed class CGStringToSelectedIndexConverter : MarkupExtension, IValueConverter
  {
    private static CGStringToSelectedIndexConverter _converter;

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return _converter ?? (_converter = new CGStringToSelectedIndexConverter());
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string s = value as string;
      int ix;

      if (!string.IsNullOrEmpty(s))
      {
        // Text that int.TryParse rejects, such as "x", gives -1 just as null or empty does, so
        // nothing is selected.
        if (int.TryParse(s, out ix)) return ix;
      }
      return -1;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The value must be a boxed int, or the cast throws. Negative indexes, such as -1 for no
      // selection, go back as an empty string.
      int ix = (int)value;
      if (ix < 0) return "";
      return ix.ToString();
    }
  }
}
