// Stand-in for OxyPlot.Wpf's OxyColorConverter (not served here): the brush-to-OxyColor direction.
using System;
using System.Globalization;
using System.Windows.Media;

namespace OxyPlot.Wpf
{
    public class OxyColorConverter
    {
        /// <summary>
        /// A solid brush gives its colour; any other brush gives Automatic, so the plot picks one.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SolidColorBrush brush)
            {
                return OxyColor.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            }
            return OxyColors.Automatic;
        }
    }
}
