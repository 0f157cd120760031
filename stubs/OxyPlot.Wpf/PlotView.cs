// Stand-in for OxyPlot.Wpf's PlotView (not served here). It holds the PlotModel and shows it as
// the bitmap that PngExporter renders; OxyPlot's own WPF renderer is not rebuilt.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace OxyPlot.Wpf
{
    public class PlotView : Control
    {
        private BitmapSource m_Bitmap;

        public PlotModel Model { get; set; }

        /// <summary>
        /// Renders the model at the control's current size. Before the first layout nothing is
        /// drawn; the next size change draws it.
        /// </summary>
        public void InvalidatePlot(bool updateData = true)
        {
            m_Bitmap = Model == null || ActualWidth < 1 || ActualHeight < 1 ? null
                : new PngExporter { Width = (int)ActualWidth, Height = (int)ActualHeight }.ExportToBitmap(Model);
            InvalidateVisual();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            InvalidatePlot();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (m_Bitmap != null)
            {
                drawingContext.DrawImage(m_Bitmap, new Rect(RenderSize));
            }
        }
    }
}
