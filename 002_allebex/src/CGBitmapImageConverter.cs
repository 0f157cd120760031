/*
 * Turns a bound string, or an XmlAttribute's text, into a CGDeferredImage that carries a size
 * limit and an optional callback. It works one way only: converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Xml;

namespace allebex {
    public class CGBitmapImageConverter : IValueConverter {
        private int m_MaxWidth;
        private int m_MaxHeight;
        private CGBitmapImageConverterCallback m_Callback;

        public CGBitmapImageConverter(int maxwidth, int maxheight, CGBitmapImageConverterCallback callback) {
            m_MaxWidth = maxwidth;
            m_MaxHeight = maxheight;
            m_Callback = callback;
        }

        /// <summary>
        /// With no arguments the size limit is 200 by 200 and there is no callback.
        /// </summary>
        public CGBitmapImageConverter() {
            m_MaxWidth = 200;
            m_MaxHeight = 200;
            m_Callback = null;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            string str = value as string;
            // An XmlAttribute is not a string, so its Value is read only when the direct cast gave
            // nothing.
            if (string.IsNullOrEmpty(str)) {
                XmlAttribute a = value as XmlAttribute;
                if (a != null) {
                    str = a.Value;
                }
            }
            if (!string.IsNullOrEmpty(str)) {
                return new CGDeferredImage(str, m_MaxWidth, m_MaxHeight, m_Callback);
            }
            // Null or empty input, or any other value type, gives no image.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
