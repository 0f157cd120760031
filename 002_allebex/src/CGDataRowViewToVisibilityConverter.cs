/*
 * Maps a bound value to Visible when CGLXceedDataGrid.IsExpandable accepts it and to Hidden
 * otherwise. One shared instance serves all markup uses, and converting back is not supported.
 */
using System;

using System.Windows;
using System.Windows.Data;
using System.Globalization;


using System.Windows.Markup;


namespace allebex
{
  public sealed class CGDataRowViewToVisibilityConverter : MarkupExtension, IValueConverter
  {
    private static CGDataRowViewToVisibilityConverter _converter;

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      return _converter ?? (_converter = new CGDataRowViewToVisibilityConverter());
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Hidden rather than Collapsed keeps the element's layout space, so rows line up whether or
      // not they can expand.
      return CGLXceedDataGrid.IsExpandable(value) ? Visibility.Visible : Visibility.Hidden;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
