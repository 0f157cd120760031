using System;
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// A WrapPanel whose items all take the size of the largest one, so they line up in a grid.
    /// </summary>
    public class CGUniformWrapPanel : WrapPanel
    {
        protected override Size MeasureOverride(Size constraint)
        {
            double width = 0, height = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                width = Math.Max(width, child.DesiredSize.Width);
                height = Math.Max(height, child.DesiredSize.Height);
            }
            ItemWidth = width;
            ItemHeight = height;
            return base.MeasureOverride(constraint);
        }
    }
}
