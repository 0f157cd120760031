/*
 * Implements a sticky note: a text box on a Canvas that can be moved, resized, collapsed,
 * recolored and closed through parts of its template, which OnApplyTemplate wires up.
 * CreateCGPostIt adds an empty note, OpenCGPostIts restores notes from strings through SetData,
 * and CloseCGPostIts saves each note with GetData and then removes it. Every move, resize, text
 * edit, expand and restore ends in FitParent, which shrinks and shifts the note to fit inside its
 * canvas. Each saved string is a header of left, top, width, height, expanded flag and color,
 * separated by slashes, then a newline and the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace allebex
{
	public class CGPostIt : TextBox
	{
		/// <summary>
		/// Template parts stay null until OnApplyTemplate runs, which is why SetData checks
		/// TheExpander and ColorPicker for null.
		/// </summary>
		private Expander TheExpander = null;
		private Grid TextGrid = null;
		private CGLXceedColorPicker ColorPicker = null;
		/// <summary>
		/// SetData can set this before the template exists, and OnApplyTemplate later applies it to
		/// the expander.
		/// </summary>
		private bool IsExpanded = true;
		private Color Color;
		private bool WithPat;
		private bool ReadOnly;
		/// <summary>
		/// Left0 to Height0 hold the values SetData last parsed, and GetData falls back to them
		/// when the live value reads 0, as for a restored note not yet measured by layout.
		/// </summary>
		private double Left0;
		private double Top0;
		private double Width0;
		private double Height0;

		/// <summary>
		/// Closing a note asks through this native call, and the note is removed only when it
		/// returns true.
		/// </summary>
		[DllImport("cgwpfcpp.dll", EntryPoint = "AskPostIt", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool AskPostIt();

		static CGPostIt()
		{
			// Makes the note use a default style keyed to CGPostIt rather than the TextBox one,
			// and that style supplies the named parts looked up below.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CGPostIt), new FrameworkPropertyMetadata(typeof(CGPostIt)));
		}

		private CGPostIt(bool withpat, bool ro)
		{
			WithPat = withpat;
            ReadOnly = ro;
			// Notes that show the image start yellow and others green-yellow, until a saved color
			// or the picker replaces it.
			Color = withpat ? Colors.Yellow : Colors.GreenYellow;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			var MoveThumb = Template.FindName("MoveThumb", this) as Thumb;
			MoveThumb.DragDelta += new DragDeltaEventHandler(OnDragDeltaMoveThumb);
			MoveThumb.DragCompleted += new DragCompletedEventHandler(OnDragCompletedMoveThumb);
			var SizeThumb = Template.FindName("SizeThumb", this) as Thumb;
			SizeThumb.DragDelta += new DragDeltaEventHandler(OnDragDeltaSizeThumb);
			SizeThumb.DragCompleted += new DragCompletedEventHandler(OnDragCompletedSizeThumb);
			TextGrid = Template.FindName("TextGrid", this) as Grid;
			ColorPicker = Template.FindName("ColorPicker", this) as CGLXceedColorPicker;
			// The color is pushed before SelectedColorChanged is subscribed, so this first
			// assignment does not go through OnClickColorPicker and SetColor paints it directly.
			ColorPicker.SelectedColor = Color;
			SetColor();
			ColorPicker.SelectedColorChanged += new RoutedPropertyChangedEventHandler<Color?>(OnClickColorPicker);
			var CloseButton = Template.FindName("CloseButton", this) as Button;
			CloseButton.Click += new RoutedEventHandler(OnClickCloseButton);
			TheExpander = Template.FindName("TheExpander", this) as Expander;
			TheExpander.Expanded += new RoutedEventHandler(OnExpanded);
			TheExpander.Collapsed += new RoutedEventHandler(OnCollapsed);
			TheExpander.IsExpanded = IsExpanded;
			// The expander starts collapsed, so a note restored collapsed raises no Collapsed.
			if (!IsExpanded)
			{
				OnCollapsed(TheExpander, null);
			}
			if (WithPat)
			{
				(Template.FindName("PatImage", this) as CGImage).Visibility = Visibility.Visible;
			}
            if (ReadOnly)
            {
				// Read-only notes also keep the picker hidden after expanding, because OnExpanded
				// checks ReadOnly.
				IsReadOnly = true;
				ColorPicker.Visibility = Visibility.Hidden;
				CloseButton.Visibility = Visibility.Hidden;
            }
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			FitParent();
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseDown(e);
			// While the color picker popup is open, a click neither raises the note nor, in
			// OnMouseDown, reaches the base TextBox handling.
			if (!ColorPicker.IsOpen)
			{
				ToFront();
			}
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			if (!ColorPicker.IsOpen)
			{
				base.OnMouseDown(e);
			}
		}

		private void ToFront()
		{
			// Puts the note above every sibling on the canvas: with siblings at Z-index 0, 3 and 5
			// the note gets 6. Its own index is skipped, so repeated clicks on a note already on
			// top do not keep raising it.
			var parent = Parent as Canvas;
			if (parent != null)
			{
				int zidx = 0;
				foreach (UIElement child in parent.Children)
				{
					if (child != this)
					{
						zidx = Math.Max(zidx, Panel.GetZIndex(child));
					}
				}
				Panel.SetZIndex(this, zidx + 1);
			}
		}

		private void OnDragDeltaMoveThumb(object sender, DragDeltaEventArgs e)
		{
			// An unset Canvas.Left or Top reads as NaN, so SafeDouble counts it as 0 before the
			// drag offset is added.
			double left = SafeDouble(Canvas.GetLeft(this)) + e.HorizontalChange;
			double top = SafeDouble(Canvas.GetTop(this)) + e.VerticalChange;
			Canvas.SetLeft(this, left);
			Canvas.SetTop(this, top);
		}

		private void OnDragCompletedMoveThumb(object sender, DragCompletedEventArgs e)
		{
			FitParent();
		}

		private void OnDragDeltaSizeThumb(object sender, DragDeltaEventArgs e)
		{
			// Resizing starts from the rendered size, and a drag that would make the width or
			// height zero or negative is ignored for both.
			double width = ActualWidth + e.HorizontalChange;
			double height = ActualHeight + e.VerticalChange;
			if (width > 0 && height > 0)
			{
				Width = width;
				Height = height;
			}
		}

		private void OnDragCompletedSizeThumb(object sender, DragCompletedEventArgs e)
		{
			FitParent();
		}

		private void OnExpanded(object sender, RoutedEventArgs e)
		{
            if (!ReadOnly)
            {
				ColorPicker.Visibility = Visibility.Visible;
			}
			TextGrid.Visibility = Visibility.Visible;
			FitParent();
		}

		private void OnCollapsed(object sender, RoutedEventArgs e)
		{
			ColorPicker.Visibility = Visibility.Hidden;
			TextGrid.Visibility = Visibility.Hidden;
			// A NaN height lets the collapsed note shrink to its content, and expanding does not
			// bring back the earlier height.
			Height = double.NaN;
		}

		private void OnClickColorPicker(object sender, RoutedEventArgs e)
		{
			if (ColorPicker.SelectedColor.HasValue)
			{
				Color = ColorPicker.SelectedColor.Value;
				SetColor();
			}
		}

		private void OnClickCloseButton(object sender, RoutedEventArgs e)
		{
			var parent = Parent as Canvas;
			if (AskPostIt())
			{
				parent.Children.Remove(this);
			}
		}

		private void FitParent()
		{
			var parent = Parent as Canvas;
			if (parent != null)
			{
                double left = SafeDouble(Canvas.GetLeft(this));
                double top = SafeDouble(Canvas.GetTop(this));
                // Before the first layout ActualWidth is 0, so the set Width is used; if that is
                // NaN, every comparison with it below is false and that size stays as it is.
                double myW = ActualWidth == 0 ? Width : ActualWidth;
                double myH = ActualHeight == 0 ? Height : ActualHeight;
                double parW = parent.ActualWidth;
                double parH = parent.ActualHeight;
				// Size is clamped first and then position, with the left and top bounds checked
				// last so they win: on an 800-wide canvas a 300-wide note at left 600 moves to
				// 500, and a 900-wide note becomes 800 wide at left 0.
				if (myW > parW)
                {
					myW = parW;
					Width = myW;
                }
				if (myH > parH)
                {
					myH = parH;
					Height = myH;
                }
                if (left + myW > parW)
                {
					left = parW - myW;
                }
                if (top + myH > parH)
                {
					top = parH - myH;
                }
                if (left < 0)
                {
					left = 0;
                }
                if (top < 0)
                {
					top = 0;
                }
				Canvas.SetLeft(this, left);
				Canvas.SetTop(this, top);
			}
		}

		private double SafeDouble(double d)
		{
			if (double.IsNaN(d))
			{
				return 0;
			}
			return d;
		}

		private String GetData()
		{
			// A left, top, width or height of exactly 0 is saved as the value last loaded, and the
			// sizes are rounded up to whole units.
			double left = SafeDouble(Canvas.GetLeft(this));
            if (left == 0)
            {
				left = Left0;
            }
			double top = SafeDouble(Canvas.GetTop(this));
            if (top == 0)
            {
				top = Top0;
            }
			double width = Math.Ceiling(ActualWidth);
			if (width == 0)
			{
				width = Width0;
			}
			double height = Math.Ceiling(ActualHeight);
			if (height == 0)
			{
				height = Height0;
			}
			// A saved note looks like 10/20/200/150/True/#FFFFFF00, then a newline and the text.
			return 
				left.ToString() + "/" +
				top.ToString() + "/" +
				width.ToString() + "/" +
				height.ToString() + "/" +
				(TheExpander == null || TheExpander.IsExpanded).ToString() + "/" +
				Color.ToString() + "\n" +
				Text;
		}

		private void SetData(String value)
		{
			String flds;
			if (String.IsNullOrEmpty(value))
			{
				flds = "";
				Text = "";
			}
            else
            {
				// Only the first newline splits header from text, so the text itself may contain
				// newlines.
				int nl = value.IndexOf('\n');
                if (nl >= 0)
                {
					flds = value.Substring(0, nl);
					Text = value.Substring(nl + 1);
				}
                else
                {
					flds = value;
					Text = "";
				}
			}
			if (String.IsNullOrEmpty(flds))
			{
				return;
			}
			// Fields are applied in order, and a short header leaves the later fields unchanged; a
			// width or height is applied only when it parses to a positive number.
			string[] data = flds.Split('/');
            if (data.Length >= 1)
            {
				if (double.TryParse(data[0], out Left0))
				{
					Canvas.SetLeft(this, Left0);
				}
            }
			if (data.Length >= 2)
			{
				if (double.TryParse(data[1], out Top0))
				{
					Canvas.SetTop(this, Top0);
				}
			}
			if (data.Length >= 3)
			{
				if (double.TryParse(data[2], out Width0))
				{
					if (Width0 > 0)
                    {
						Width = Width0;
					}
				}
			}
			if (data.Length >= 4)
			{
				if (double.TryParse(data[3], out Height0))
				{
					if (Height0 > 0)
					{
						Height = Height0;
					}
				}
			}
			if (data.Length >= 5)
            {
				// Any value other than exactly True counts as collapsed.
				IsExpanded = data[4] == "True";
				if (TheExpander != null)
				{
					TheExpander.IsExpanded = IsExpanded;
				}
			}
			if (data.Length >= 6)
			{
				Object c = ColorConverter.ConvertFromString(data[5]);
                if (c is Color)
                {
					Color = (Color)c;
					// Setting the picker's color raises OnClickColorPicker, which calls SetColor;
					// without a template the color is painted directly, and OnApplyTemplate syncs
					// the picker later.
					if (ColorPicker != null)
					{
                        ColorPicker.SelectedColor = Color;
					}
                    else
                    {
						SetColor();
					}
				}
			}
			// OpenCGPostIts adds the note to the canvas before calling SetData, so Parent is set
			// here and the clamp can run.
			FitParent();
		}

		private void SetColor()
		{
			Background = new SolidColorBrush(Color);
			// The text is black on bright colors and white on dark ones, as judged by
			// CGHelper.BrightLuminance.
			Foreground = new SolidColorBrush(CGHelper.BrightLuminance(Color) ? Colors.Black : Colors.White);
		}

		public static void CreateCGPostIt(Canvas c, bool withpat)
		{
			CGPostIt p = new CGPostIt(withpat, false);
			c.Children.Add(p);
			// A new note goes on top of its siblings and takes keyboard focus.
			p.ToFront();
			p.Focus();
		}

		public static void OpenCGPostIts(Canvas c, List<String> data, bool withpat, bool ro)
        {
			foreach (string s in data)
			{
				CGPostIt p = new CGPostIt(withpat, ro);
				c.Children.Add(p);
				p.SetData(s);
			}
		}

		public static void CloseCGPostIts(Canvas c, ref List<String> data)
		{
			// Walking backwards lets RemoveAt run without shifting the children not yet visited;
			// strings are added in reverse child order, and children that are not notes stay.
			for (int i = c.Children.Count - 1; i >= 0; i--)
			{
				CGPostIt p = c.Children[i] as CGPostIt;
				if (p != null)
				{
					data.Add(p.GetData());
					c.Children.RemoveAt(i);
				}
			}
		}
	}
}
