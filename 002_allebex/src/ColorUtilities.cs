/*
 * Converts colours between RGB and HSV and uses the conversion to build a 36-hue spectrum and
 * colour resources from one base colour. SetColorResources takes the base colour to HSV, keeps its
 * hue, and turns it back to RGB at low saturation and a fixed value for the grey shade.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace allebex
{
    /// <summary>
    /// H in degrees (0 to 360), S and V from 0 to 1.
    /// </summary>
    public struct HsvColor
    {
        public double H;
        public double S;
        public double V;

        public HsvColor(double h, double s, double v)
        {
            H = h;
            S = s;
            V = v;
        }
    }

    public static class ColorUtilities
    {
        #region HSV
        /// <summary>
        /// Hue comes from which channel is largest and the difference of the other two: r 255, g
        /// 128, b 0 gives max 255, delta 255, h = 128/255 × 60 ≈ 30°, S 1, V 1.
        /// </summary>
        public static HsvColor ConvertRgbToHsv(int r, int g, int b)
        {
            double max = Math.Max(r, Math.Max(g, b));
            double delta = max - Math.Min(r, Math.Min(g, b));
            double h = 0;
            if (delta > 0)
            {
                if (max == r)
                    h = (g - b) / delta;
                else if (max == g)
                    h = 2 + (b - r) / delta;
                else
                    h = 4 + (r - g) / delta;
                h *= 60;
                // A red maximum with b above g gives a negative hue, e.g. r 255, g 0, b 128 gives
                // about -30°, turned into about 330°.
                if (h < 0)
                    h += 360;
            }
            // Black (max 0) gets saturation 0 rather than a division by zero; V is scaled from
            // 0–255 to 0–1.
            return new HsvColor(h, max == 0 ? 0 : delta / max, max / 255);
        }

        public static Color ConvertHsvToRgb(double h, double s, double v)
        {
            // The hue picks one of six sectors of 60 degrees; f is the position inside it.
            double sector = (h % 360) / 60;
            int i = (int)Math.Floor(sector);
            double f = sector - i;
            // p, q and t are the lowest, falling and rising channel values; e.g. h 30, s 1, v 1
            // gives i 0, f 0.5, p 0, q 0.5, t 0.5, so case 0 yields 255, 128, 0 after rounding.
            double p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            double[] rgb;
            switch (i)
            {
                case 0: rgb = new[] { v, t, p }; break;
                case 1: rgb = new[] { q, v, p }; break;
                case 2: rgb = new[] { p, v, t }; break;
                case 3: rgb = new[] { p, q, v }; break;
                case 4: rgb = new[] { t, p, v }; break;
                // Catches sector 5 (300° to just under 360°).
                default: rgb = new[] { v, p, q }; break;
            }
            return Color.FromRgb((byte)Math.Round(rgb[0] * 255), (byte)Math.Round(rgb[1] * 255), (byte)Math.Round(rgb[2] * 255));
        }

        /// <summary>
        /// Fully saturated hues in steps of 10 degrees from 0 to 350; no colour repeats, so IndexOf
        /// finds each one's own place.
        /// </summary>
        public static List<Color> GenerateHsvSpectrum()
        {
            List<Color> colors = new List<Color>();
            for (int h = 0; h < 360; h += 10)
                colors.Add(ConvertHsvToRgb(h, 1, 1));
            return colors;
        }
        #endregion

        #region colour schemes
        /// <summary>
        /// CGMBlue is the base colour itself and the selection colour; CGMGray2 is a greyed,
        /// lighter shade of it.
        /// </summary>
        public static void SetColorResources(ResourceDictionary resources, Color color)
        {
            HsvColor hsv = ConvertRgbToHsv(color.R, color.G, color.B);
            resources["CGMBlue"] = color;
            // Grey shade: same hue, a fifth of the saturation, value fixed at 0.75.
            resources["CGMGray2"] = ConvertHsvToRgb(hsv.H, hsv.S * 0.2, 0.75);
            resources[SystemColors.HighlightBrushKey] = new SolidColorBrush(color);
        }

        public static void SetColorResourcesQuavidex1(ResourceDictionary resources)
        {
            SetColorResources(resources, Color.FromRgb(0x00, 0x5A, 0x9C));
        }

        public static void SetColorResourcesQuavidex2(ResourceDictionary resources)
        {
            SetColorResources(resources, Color.FromRgb(0x2E, 0x7D, 0x32));
        }

        public static void SetColorResourcesQuavidex3(ResourceDictionary resources)
        {
            SetColorResources(resources, Color.FromRgb(0xC6, 0x28, 0x28));
        }

        public static void SetColorResourcesQuavidex4(ResourceDictionary resources)
        {
            SetColorResources(resources, Color.FromRgb(0x6A, 0x1B, 0x9A));
        }
        #endregion
    }
}
