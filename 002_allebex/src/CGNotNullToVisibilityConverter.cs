/*
 * Maps a string to Visible when it has text and to Hidden when it is null or empty. Non-string
 * values also become Hidden, because the as-cast gives null. One shared instance serves all markup
 * uses, and converting back is not supported.
 */
using System;

using System.Windows;
using System.Windows.Data;
using System.Globalization;


using System.Windows.Markup;

using Xceed.Wpf.DataGrid;

namespace allebex
{
  public sealed class CGNotNullToVisibilityConverter : MarkupExtension, IValueConverter
  {
    private static CGNotNullToVisibilityConverter _converter;

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return _converter ?? (_converter = new CGNotNullToVisibilityConverter());
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string s = value as string;
      return string.IsNullOrEmpty(s) ? Visibility.Hidden : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
