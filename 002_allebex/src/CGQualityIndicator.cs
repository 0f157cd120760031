/*
 * Draws a bar whose length is Quality percent of the element's width, filled with a red, yellow
 * and green gradient that spans the full width. Changing Quality triggers a new render.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace allebex
{
	class CGQualityIndicator : FrameworkElement
	{
		public double Quality
		{
			get { return (double)GetValue(QualityProperty); }
			set { SetValue(QualityProperty, value); }
		}

		public static readonly DependencyProperty QualityProperty =
			DependencyProperty.Register("Quality", typeof(Double), typeof(CGQualityIndicator), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

		private LinearGradientBrush m_Brush;

		public CGQualityIndicator()
		{
			GradientStopCollection gsc = new GradientStopCollection();
			gsc.Add(new GradientStop(Colors.Red, 0.0));
			gsc.Add(new GradientStop(Colors.Yellow, 0.5));
			gsc.Add(new GradientStop(Colors.Green, 1.0));

			m_Brush = new LinearGradientBrush(gsc);
			// Absolute mapping, with EndPoint set to the full width in OnRender, ties each color
			// to a position, so a bar at Quality 50 ends in yellow.
			m_Brush.MappingMode = BrushMappingMode.Absolute;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			m_Brush.EndPoint = new Point(ActualWidth, 0);
			// Quality 25 on an element 200 wide draws a bar 50 wide with corner radius 2.
			drawingContext.DrawRoundedRectangle(m_Brush, null, new Rect(0, 0, Quality / 100.0 * ActualWidth, ActualHeight), 2.0, 2.0);
		}
	}
}
