/*
 * Lets a CGImage show one of three kinds of source, picked whenever Image or Module changes.
 * FLAGS10 and FLAGS11 modules draw a flag, with margins added, taken from Emoji.Wpf's private flag
 * dictionaries. Under the Kaskade theme, a name that CGButtonContent maps to a symbol is drawn as
 * font text, and solid-brush results are shared through a static cache. Any other name goes to
 * CGHelper.LoadImage, and an http address is loaded as a bitmap when that returns null. Hit
 * testing can also ignore fully transparent pixels of bitmap sources.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace allebex {
    public class CGImage : System.Windows.Controls.Image {

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(string), typeof(CGImage), new PropertyMetadata(OnImageOrModuleChanged));
        public static readonly DependencyProperty ModuleProperty = DependencyProperty.Register("Module", typeof(string), typeof(CGImage), new PropertyMetadata(OnImageOrModuleChanged));
        /// <summary>
        /// No change callback is registered, because the value is only read during hit testing.
        /// </summary>
        public static readonly DependencyProperty OpaqueClickableProperty = DependencyProperty.Register("OpaqueClickable", typeof(bool), typeof(CGImage));

        private const double FONT_GLYPH_SIZE = 2300d;
        private const double FONT_TOP_PADDING = 341d;
        private const double FONT_BOTTOM_PADDING = 83d;
        private const double FONT_SIDE_PADDING = 256d;

        public string Image {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public string Module {
            get { return (string)GetValue(ModuleProperty); }
            set { SetValue(ModuleProperty, value); }
        }

        public bool OpaqueClickable {
            get { return (bool)GetValue(OpaqueClickableProperty); }
            set { SetValue(OpaqueClickableProperty, value); }
        }

        static CGImage() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGImage), new FrameworkPropertyMetadata(typeof(CGImage)));
        }

        /// <summary>
        /// Grows the box by fractions of its height. A 23-high box gets 3.41 added above, 0.83
        /// below and 2.56 on each side.
        /// </summary>
        private static Rect PadRect(Rect bounds) {
            double top = bounds.Height * FONT_TOP_PADDING / FONT_GLYPH_SIZE, bottom = bounds.Height * FONT_BOTTOM_PADDING / FONT_GLYPH_SIZE, padding = bounds.Height * FONT_SIDE_PADDING / FONT_GLYPH_SIZE;
            return new Rect(new Point(bounds.Left - padding, bounds.Top - top), new Point(bounds.Right + padding, bounds.Bottom + bottom));
        }

        /// <summary>
        /// Each letter is offset from the first regional indicator code point. For "us", U gives
        /// 0x1F1E6+20 and S gives 0x1F1E6+18, and the pair makes up the flag emoji key.
        /// </summary>
        private static string CountryCodeToFlagEmoji(string countryCode) {
            if (string.IsNullOrEmpty(countryCode) || countryCode.Length != 2) {
                return "";
            }
            countryCode = countryCode.ToUpperInvariant();
            const int pointRegionalIndicatorA = 0x1F1E6;
            // Regional Indicator Codes in order.
            return (char.ConvertFromUtf32(pointRegionalIndicatorA + (countryCode[0] - 'A'))) + 
                char.ConvertFromUtf32(pointRegionalIndicatorA + (countryCode[1] - 'A'));
        }

        /// <summary>
        /// A four-byte buffer reused by every hit test, big enough for one Bgra32 pixel.
        /// </summary>
        static byte[] Pixels = null;
        /// <summary>
        /// Keyed by Image, size and solid brush, so later controls with the same key reuse the
        /// first control's drawing.
        /// </summary>
        static Dictionary<string, DrawingImage> m_Images = new Dictionary<string, DrawingImage>();

        /// <summary>
        /// Image and Module both point here, so changing either one rebuilds Source from the
        /// current pair.
        /// </summary>
        private static void OnImageOrModuleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CGImage img = (CGImage)d;

            string image = img.Image;

            if (img.Module == "FLAGS10" || img.Module == "FLAGS11") { // country flags
                string flagCountryCode = CountryCodeToFlagEmoji(image);
                DrawingGroup flagImage = new DrawingGroup();
                bool flag_win11 = img.Module == "FLAGS11";
                // The dictionary is read by reflection from a non-public static field of
                // Emoji.Wpf.Image. FLAGS11 picks the Windows 11 set.
                ResourceDictionary flags_win = typeof(Emoji.Wpf.Image).GetField(flag_win11 ? "m_win11_flags" : "m_win10_flags",
                 System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null) as ResourceDictionary;
                using (DrawingContext contextFlag = flagImage.Open()) {
                    // When the lookup does not give a DrawingGroup, for example with the empty key
                    // made from a bad code, the group stays empty.
                    if (flags_win[flagCountryCode] is DrawingGroup flag) {
                        GeometryDrawing clip = null;
                        GeometryDrawing flagBounds; 
                        // The listed flag emoji choose the "square" or "nepal" shape, and every
                        // other flag uses "rectangle". The shape names the clip, bounds and
                        // outline entries.
                        string flagType = flagCountryCode == "🇨🇭" || flagCountryCode == "🇻🇦" ? "square" : (flagCountryCode == "🇳🇵" ? "nepal" : "rectangle");
                        if (flag_win11) {
                            clip = flags_win["clip_" + flagType] as GeometryDrawing;
                            if (clip != null) {
                                // The clip is pushed before the children are drawn and popped
                                // after them, so it trims only the flag artwork.
                                contextFlag.PushClip(clip.Geometry);
                            }
                        }
                        foreach (Drawing childDrawing in flag.Children) {
                            contextFlag.DrawDrawing(childDrawing);
                        }
                        if (flag_win11) {
                            flagBounds = flags_win["bounds_" + flagType] as GeometryDrawing;
                            if (clip != null) {
                                contextFlag.Pop();
                            }
                        } else {
                            // The Windows 10 set draws the shape outline and a pole over the flag.
                            flagBounds = flags_win[flagType] as GeometryDrawing;
                            contextFlag.DrawDrawing(flagBounds);
                            var pole = flags_win["pole"] as GeometryDrawing;
                            contextFlag.DrawDrawing(pole);
                        }
                        var bounds = PadRect(flagBounds.Bounds);
                        // The transparent rectangle adds nothing visible. It widens the group's
                        // bounds to the padded box, which gives the image its margins.
                        contextFlag.DrawRectangle(Brushes.Transparent, null, bounds);
                    }
                }
                var image2 = new DrawingImage(flagImage);
                if (image2.CanFreeze) {
                    // Freezing the image makes it read-only and cheaper to render.
                    image2.Freeze();
                }
                img.Source = image2;
            } else if ((CGHelper.Theme == CGTheme.Kaskade) && !string.IsNullOrEmpty(image) && CGButtonContent.GetSymbol(image, out char symbol, out bool large)) {
                DrawingImage ret = null;
                Brush brush = CGButtonContent.GetImageBrush(img, image);
                if (brush == null)
                    brush = img.TryFindResource("Image_Normal_Foreground") as Brush;

                // Large symbols use size 21. An ImageSize set locally on this control wins with
                // its Height, while styled or inherited values are ignored.
                double fontSize = large ? 21 : CGButtonContent.DefaultImageSize;
                object val = img.ReadLocalValue(CGButtonContent.ImageSizeProperty);
                if (val is Size size)
                    fontSize = size.Height;
                // Other brush types have no distinguishing text, so only solid colours are cached.
                bool cacheable = brush == null || brush is SolidColorBrush;
                // For a solid brush the key reads like "abc|21|#FF112233|1", and with no brush
                // like "abc|21||1". Two controls with the same text share a single drawing.
                string key = image + "|" + fontSize + "|" + brush + "|" + (brush == null ? 1d : brush.Opacity);
                if (!cacheable || !m_Images.TryGetValue(key, out ret)) {
                    // First time this Image, brush and size have been drawn, build the DrawingImage to display.
                    DrawingGroup dg = new DrawingGroup();
                    var dc = dg.Open();
                    bool fat = DrawFat(image);
                    Typeface typeface = new Typeface(CGButtonContent.GetSymbolFont(), FontStyles.Normal, fat ? FontWeights.Normal : FontWeights.DemiBold, FontStretches.Normal);

                    FormattedText ft = CGHelper.GetFormattedText(symbol.ToString(), brush, typeface, fontSize);
                    if (fat) {
                        Pen pen = new Pen(brush, 0.7) { LineJoin = PenLineJoin.Round };
                        // The glyph outline is widened by a 0.7 pen with round joins, then filled
                        // and stroked, so strokes come out thicker.
                        PathGeometry outlineGeom = ft.BuildGeometry(new Point(0, 0)).GetWidenedPathGeometry(pen);
                        dc.DrawGeometry(brush, pen, outlineGeom);
                    } else {
                        dc.DrawText(ft, new Point(0, 0));
                    }
                    dc.Close();
                    ret = new DrawingImage(dg);
                    // Only a frozen image can safely be reused by every control that hits the same
                    // cache key.
                    if (ret.CanFreeze)
                        ret.Freeze();
                    if (cacheable)
                        m_Images[key] = ret;
                }
                img.Source = ret;
            } else {
                // BitmapImage properties may only be set between BeginInit and EndInit.
                ImageSource src = CGHelper.LoadImage(img.Module, image);
                if (src == null && !string.IsNullOrEmpty(image) && image.StartsWith("http")) {
                    BitmapImage u = new BitmapImage();
                    u.BeginInit();
                    u.CacheOption = BitmapCacheOption.Default;
                    u.UriSource = new System.Uri(image, System.UriKind.Absolute);
                    u.EndInit();
                    src = u;
                }
                img.Source = src;
            }
        }

        private static bool DrawFat(string image) {
            return false;
        }

        /// <summary>
        /// Only bitmap sources are tested per pixel, so flag and symbol drawings keep the default
        /// rectangle test.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters) {
            BitmapSource bitmapSource = Source as BitmapSource;

            if (!OpaqueClickable || bitmapSource == null) {
                return base.HitTestCore(hitTestParameters);
            }

            // The hit point is scaled to pixels. With ActualWidth 100 and PixelWidth 50, X 99.9
            // maps to 49, and X 100 maps to 50, which is then pulled back to 49.
            int xPix = (int)(hitTestParameters.HitPoint.X / ActualWidth * bitmapSource.PixelWidth);
            int yPix = (int)(hitTestParameters.HitPoint.Y / ActualHeight * bitmapSource.PixelHeight);

            if (xPix >= bitmapSource.PixelWidth)
                xPix--;

            if (yPix >= bitmapSource.PixelHeight)
                yPix--;

            if (Pixels == null)
                Pixels = new byte[4];

            if (bitmapSource.Format == PixelFormats.Bgra32) {
                bitmapSource.CopyPixels(new Int32Rect(xPix, yPix, 1, 1), Pixels, 4, 0);
                // A zero alpha returns null, so the click goes through to whatever lies beneath.
                if (Pixels[3] == 0)
                    return null;
            } else if (bitmapSource.Format == PixelFormats.Indexed8) {
                bitmapSource.CopyPixels(new Int32Rect(xPix, yPix, 1, 1), Pixels, 1, 0);
                // Indexed pixels store a palette index, so the alpha is taken from that palette
                // colour.
                if (bitmapSource.Palette.Colors[Pixels[0]].A == 0)
                    return null;
            } else {
                return base.HitTestCore(hitTestParameters);
            }

            return new PointHitTestResult(this, hitTestParameters.HitPoint);
        }
    }
}
