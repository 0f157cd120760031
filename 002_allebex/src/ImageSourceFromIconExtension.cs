/*
 * A XAML markup extension that turns a System.Drawing.Icon into a WPF BitmapSource through the
 * icon's handle.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace allebex {
    [ContentProperty("Icon")]
    public class ImageSourceFromIconExtension : MarkupExtension {
        public System.Drawing.Icon Icon { get; set; }

        public ImageSourceFromIconExtension() { }
        public ImageSourceFromIconExtension(System.Drawing.Icon icon) {
            Icon = icon;
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            // An empty rectangle and empty size options keep the whole icon at its own size.
            return Imaging.CreateBitmapSourceFromHIcon(Icon.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
