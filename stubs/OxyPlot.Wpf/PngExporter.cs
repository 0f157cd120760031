// Stand-in for OxyPlot.Wpf's PngExporter (not served here). OxyPlot.SkiaSharp renders the model
// to PNG; the PNG is decoded into a BitmapSource.
using System.IO;
using System.Windows.Media.Imaging;

namespace OxyPlot.Wpf
{
    public class PngExporter
    {
        /// <summary>Size of the bitmap in pixels.</summary>
        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>DPI the model is drawn at (text and lines scale with it).</summary>
        public double Resolution { get; set; } = 96;

        public BitmapSource ExportToBitmap(IPlotModel model)
        {
            using (var stream = new MemoryStream())
            {
                OxyPlot.SkiaSharp.PngExporter.Export(model, stream, Width, Height, (float)Resolution);
                stream.Position = 0;
                return new PngBitmapDecoder(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames[0];
            }
        }
    }
}
