using System.Windows;
using System.Windows.Media;

namespace allebex
{
    /// <summary>
    /// A centimetre ruler along its width: a tick every millimetre, longer at half and whole
    /// centimetres (96 units make an inch).
    /// </summary>
    public class CGRuler : FrameworkElement
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            return new Size(0, 20);
        }

        protected override void OnRender(DrawingContext dc)
        {
            Pen pen = new Pen(Brushes.Black, 1);
            double mm = 96 / 25.4, h = ActualHeight;
            for (int i = 0; i * mm <= ActualWidth; i++)
            {
                double length = i % 10 == 0 ? h : (i % 5 == 0 ? h / 2 : h / 4);
                dc.DrawLine(pen, new Point(i * mm, h), new Point(i * mm, h - length));
            }
        }
    }
}
