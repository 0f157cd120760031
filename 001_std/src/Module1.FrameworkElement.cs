/*
 * Gives native callers, who hold a CWPFFrameworkElement pointer, access to the WPF
 * FrameworkElement behind it. Each method that takes that pointer resolves the element by passing
 * the reference stored 28 bytes into the native object to netFrameworkElement_get, then sets or
 * reads a layout value, an attached property or a state flag, starts a drag, prints the element,
 * or hooks an event. The event methods come in three forms: a plain form whose binder gets only
 * the native event source, a FromSource form whose binder also gets the element pointer, and a
 * ToDialog form that registers with the dialog and finds its target by name. StartDrag reads the
 * drag item and start point that allebex.CGDragDrop holds, so those must be set before a drag
 * begins.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Runtime.InteropServices;
using Xceed.Wpf.DataGrid;

internal partial class Module1
{
	/// <summary>
	/// Puts a uniform ScaleTransform on LayoutTransform rather than RenderTransform, so the parent
	/// lays out the scaled size. For example, scale 1.5 makes a 100x40 element take 150x60 of
	/// space. Each call replaces the earlier transform instead of multiplying it.
	/// </summary>
	internal static unsafe void SetLayoutScale(CWPFFrameworkElement* a, double scale)
	{
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		System.Windows.Media.ScaleTransform scaleTransform = new System.Windows.Media.ScaleTransform(scale, scale);
		frameworkElement.LayoutTransform = scaleTransform;
	}
	/// <summary>
	/// Wraps the native string as plain text in a DataObject, picks a drag visual for the dragged
	/// item, runs a WPF drag and returns the resulting effect. The effects value passes straight
	/// through as DragDropEffects flags, so the native side must use the same bit values.
	/// </summary>
	internal static unsafe uint StartDrag(CWPFFrameworkElement* a, uint effects, NativeAtl.NativeString* data)
	{
		string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)data)));
		DataObject dataObject = new DataObject(DataFormats.Text, text);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		allebex.DragAdorner dragAdorner = null;
		// For lists and other selectors, CGDragDrop.DragDropItem wins over the current selection
		// when it is set. The adorner is built only if ContainerFromItem finds a generated
		// container for that item; otherwise the drag still runs without a visual.
		System.Windows.Controls.Primitives.Selector selector = frameworkElement as System.Windows.Controls.Primitives.Selector;
		if (selector != null)
		{
			object item;
			if (allebex.CGDragDrop.DragDropItem != null)
			{
				item = allebex.CGDragDrop.DragDropItem;
			}
			else
			{
				item = selector.SelectedItem;
			}
			System.Windows.UIElement element = selector.ItemContainerGenerator.ContainerFromItem(item) as System.Windows.UIElement;
			if (element != null)
			{
				dragAdorner = new allebex.DragAdorner(selector, element, true, 0.5, allebex.CGDragDrop.DragStartPoint);
			}
		}
		// The fallbacks run only while no adorner exists yet. A TreeViewItem is itself the dragged
		// element, and the nearest TreeView found by FindAncestorOrSelf hosts the adorner.
		if (dragAdorner == null)
		{
			TreeViewItem treeViewItem = frameworkElement as TreeViewItem;
			if (treeViewItem != null)
			{
				dragAdorner = new allebex.DragAdorner(allebex.CGHelper.FindAncestorOrSelf<TreeView>(treeViewItem), treeViewItem, true, 0.5, allebex.CGDragDrop.DragStartPoint);
			}
			if (dragAdorner == null)
			{
				// Same choice as the selector branch, but the grid's CurrentItem stands in when no
				// drag item is set, and the container comes from the grid's own
				// GetContainerFromItem.
				DataGridControl dataGridControl = frameworkElement as DataGridControl;
				if (dataGridControl != null)
				{
					object dragItem;
					if (allebex.CGDragDrop.DragDropItem != null)
					{
						dragItem = allebex.CGDragDrop.DragDropItem;
					}
					else
					{
						dragItem = dataGridControl.CurrentItem;
					}
					System.Windows.UIElement container = dataGridControl.GetContainerFromItem(dragItem) as System.Windows.UIElement;
					if (container != null)
					{
						dragAdorner = new allebex.DragAdorner(dataGridControl, container, true, 0.5, allebex.CGDragDrop.DragStartPoint);
					}
				}
			}
		}
		// DoDragDrop returns only when the drag ends. The adorner started here therefore stays up
		// for the whole drag, and Stop runs after the drop or cancel.
		if (dragAdorner != null)
		{
			dragAdorner.Start();
		}
		DragDropEffects dragDropEffects = DragDrop.DoDragDrop(frameworkElement, dataObject, (DragDropEffects)effects);
		if (dragAdorner != null)
		{
			dragAdorner.Stop();
		}
		// Converts the final DragDropEffects back to its numeric flags for the native caller, for
		// example Copy alone gives 1.
		return (uint)(int)dragDropEffects;
	}
	/// <summary>
	/// Prints the element on one page and then restores its on-screen layout. quer set to true
	/// selects landscape. The result is true only after PrintVisual has run: a cancelled dialog, a
	/// null imageable area or any exception (the catch swallows it) gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PrintElement(CWPFFrameworkElement* a, NativeAtl.NativeString* jobname, [MarshalAs(UnmanagedType.U1)] bool quer, int copies)
	{
		bool result = false;
		try
		{
			System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
			System.Printing.PrintTicket printTicket = printDialog.PrintTicket;
			System.Printing.PageOrientation pageOrientation;
			if (!quer)
			{
				pageOrientation = System.Printing.PageOrientation.Portrait;
			}
			else
			{
				pageOrientation = System.Printing.PageOrientation.Landscape;
			}
			printTicket.PageOrientation = pageOrientation;
			// copies above 1 sets CopyCount on the ticket. 0 or 1 keeps the ticket's default. A
			// negative value shows the print dialog first, so the user can choose printer and
			// settings, and a cancel returns false at once. Without the dialog, printing goes to
			// the dialog's default queue.
			if (copies > 1)
			{
				printTicket.CopyCount = copies;
			}
			else if (copies < 0)
			{
				bool? dialogResult = printDialog.ShowDialog();
				if (dialogResult != true)
				{
					return false;
				}
			}
			// The printable area comes from the capabilities of whichever queue the dialog now
			// holds, so a printer picked in the dialog is honoured.
			System.Printing.PageImageableArea pageImageableArea = printDialog.PrintQueue.GetPrintCapabilities().PageImageableArea;
			if (pageImageableArea != null)
			{
				CWPFFrameworkElement* item = (CWPFFrameworkElement*)((IntPtr)a + 28);
				// The current visual offset and RenderSize are taken before any re-layout, because
				// Measure and Arrange below overwrite them and they are needed to put the element
				// back afterwards.
				System.Windows.Vector offset = System.Windows.Media.VisualTreeHelper.GetOffset(netFrameworkElement_get((NativeControlRef*)item));
				Size size = netFrameworkElement_get((NativeControlRef*)item).RenderSize;
				double width;
				double height;
				// In landscape the page width and height are swapped. For example, an imageable
				// extent of 768x1056 gives a page size of 1056x768 when quer is true.
				if (!quer)
				{
					width = pageImageableArea.ExtentWidth;
					height = pageImageableArea.ExtentHeight;
				}
				else
				{
					width = pageImageableArea.ExtentHeight;
					height = pageImageableArea.ExtentWidth;
				}
				Size pageSize = new Size(width, height);
				// Measure, Arrange and UpdateLayout run in that order so the element is fully laid
				// out at page size before PrintVisual captures it.
				netFrameworkElement_get((NativeControlRef*)item).Measure(pageSize);
				double x;
				double y;
				// The origin is swapped the same way as the extent, so margins follow the rotated
				// page. For example, an origin of 48x60 becomes (60, 48) in landscape.
				if (!quer)
				{
					x = pageImageableArea.OriginWidth;
					y = pageImageableArea.OriginHeight;
				}
				else
				{
					x = pageImageableArea.OriginHeight;
					y = pageImageableArea.OriginWidth;
				}
				Point location = new System.Windows.Point(x, y);
				netFrameworkElement_get((NativeControlRef*)item).Arrange(new System.Windows.Rect(location, pageSize));
				netFrameworkElement_get((NativeControlRef*)item).UpdateLayout();
				// Converts the native job name to a string; PrintVisual shows it as the
				// description of the print job.
				string text = ConvertToCachedString(GetNativeStringChars((NativeAtl.NativeString2*)jobname));
				FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)item);
				printDialog.PrintVisual(frameworkElement, text);
				// Re-arranges at the saved offset and size. For example, an element at (10, 20) of
				// size 300x200 goes back to Rect(10, 20, 300, 200), so the window shows it as
				// before printing.
				double offsetY = offset.Y;
				double offsetX = offset.X;
				System.Windows.Point previousLocation = new System.Windows.Point(offsetX, offsetY);
				netFrameworkElement_get((NativeControlRef*)item).Arrange(new System.Windows.Rect(previousLocation, size));
				netFrameworkElement_get((NativeControlRef*)item).UpdateLayout();
				result = true;
			}
		}
		catch (Exception)
		{
		}
		return result;
	}
	/// <summary>
	/// The size setters below write the element's own properties directly; each later call
	/// overwrites the earlier value.
	/// </summary>
	internal static unsafe void SetWidth(CWPFFrameworkElement* a, double value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).Width = value;
	}
	internal static unsafe void SetHeight(CWPFFrameworkElement* a, double value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).Height = value;
	}
	internal static unsafe void SetMinWidth(CWPFFrameworkElement* a, double value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).MinWidth = value;
	}
	internal static unsafe void SetMinHeight(CWPFFrameworkElement* a, double value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).MinHeight = value;
	}
	internal static unsafe void SetMaxWidth(CWPFFrameworkElement* a, double value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).MaxWidth = value;
	}
	internal static unsafe void SetMaxHeight(CWPFFrameworkElement* a, double value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).MaxHeight = value;
	}
	/// <summary>
	/// ActualWidth and ActualHeight reflect the last layout pass, so they read 0 before the element
	/// has first been laid out.
	/// </summary>
	internal static unsafe double GetActualWidth(CWPFFrameworkElement* a)
	{
		return netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).ActualWidth;
	}
	internal static unsafe double GetActualHeight(CWPFFrameworkElement* a)
	{
		return netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).ActualHeight;
	}
	/// <summary>
	/// Sets the same margin on all four sides; for example, 5 gives Thickness(5, 5, 5, 5).
	/// </summary>
	internal static unsafe void SetMargin(CWPFFrameworkElement* a, double value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).Margin = new Thickness(value);
	}
	/// <summary>
	/// Reads four consecutive doubles at byte offsets 0, 8, 16 and 24 of the native rect and passes
	/// them to Thickness as left, top, right and bottom, in that order.
	/// </summary>
	internal static unsafe void SetMargin(CWPFFrameworkElement* a, CWPFRect* value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).Margin = new Thickness(*(double*)value, *(double*)((IntPtr)value + 8), *(double*)((IntPtr)value + 16), *(double*)((IntPtr)value + 24));
	}
	/// <summary>
	/// Both alignment setters convert by numeric value, so the CG kinds must use the same numbering
	/// as the WPF enums.
	/// </summary>
	internal static unsafe void SetHorizontalAlignment(CWPFFrameworkElement* a, CGHorizontalAlignment.AlignmentKind value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).HorizontalAlignment = (System.Windows.HorizontalAlignment) value;
	}
	internal static unsafe void SetVerticalAlignment(CWPFFrameworkElement* a, CGVerticalAlignment.Kind value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).VerticalAlignment = (System.Windows.VerticalAlignment) value;
	}
	/// <summary>
	/// The Grid setters store attached properties on the element; they take effect only when its
	/// parent is a Grid.
	/// </summary>
	internal static unsafe void SetGridRow(CWPFFrameworkElement* a, int value)
	{
		System.Windows.Controls.Grid.SetRow(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetGridColumn(CWPFFrameworkElement* a, int value)
	{
		System.Windows.Controls.Grid.SetColumn(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetGridRowSpan(CWPFFrameworkElement* a, int value)
	{
		System.Windows.Controls.Grid.SetRowSpan(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetGridColumnSpan(CWPFFrameworkElement* a, int value)
	{
		System.Windows.Controls.Grid.SetColumnSpan(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	/// <summary>
	/// The dock kind is converted to Dock by number and matters only inside a DockPanel.
	/// </summary>
	internal static unsafe void SetDock(CWPFFrameworkElement* a, CGDock.Kind value)
	{
		System.Windows.Controls.DockPanel.SetDock(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), (System.Windows.Controls.Dock) value);
	}
	/// <summary>
	/// The Canvas offsets apply only under a Canvas. When Left and Right are both set, Canvas uses
	/// Left, and when Top and Bottom are both set it uses Top.
	/// </summary>
	internal static unsafe void SetCanvasBottom(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.Canvas.SetBottom(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetCanvasLeft(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.Canvas.SetLeft(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetCanvasRight(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.Canvas.SetRight(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetCanvasTop(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.Canvas.SetTop(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	/// <summary>
	/// Same as the Canvas setters, but using the InkCanvas attached properties, which only an
	/// InkCanvas parent reads.
	/// </summary>
	internal static unsafe void SetInkCanvasBottom(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.InkCanvas.SetBottom(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetInkCanvasLeft(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.InkCanvas.SetLeft(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetInkCanvasRight(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.InkCanvas.SetRight(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetInkCanvasTop(CWPFFrameworkElement* a, double value)
	{
		System.Windows.Controls.InkCanvas.SetTop(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetIsEnabled(CWPFFrameworkElement* a)
	{
		return netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).IsEnabled;
	}
	internal static unsafe void SetIsEnabled(CWPFFrameworkElement* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).IsEnabled = value;
	}
	/// <summary>
	/// Converts WPF Visibility to the CG kind by numeric value.
	/// </summary>
	internal static unsafe CGVisibility.Kind GetVisibility(CWPFFrameworkElement* a)
	{
		return (CGVisibility.Kind) netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).Visibility;
	}
	internal static unsafe void SetVisibility(CWPFFrameworkElement* a, CGVisibility.Kind value)
	{
		// The kind is narrowed to byte and then converted to Visibility by number, so the CG
		// numbering must match Visible, Hidden and Collapsed.
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).Visibility = (System.Windows.Visibility) (byte) value;
	}
	internal static unsafe void SetTabIndex(CWPFFrameworkElement* a, int value)
	{
		System.Windows.Input.KeyboardNavigation.SetTabIndex(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	/// <summary>
	/// A null pointer clears the menu. Otherwise the element behind the menu's own native object is
	/// resolved through the same offset. If that element is not a ContextMenu, the as-cast yields
	/// null and the menu is cleared too.
	/// </summary>
	internal static unsafe void SetContextMenu(CWPFFrameworkElement* a, CWPFContextMenu* value)
	{
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		System.Windows.Controls.ContextMenu contextMenu;
		if (value == null)
		{
			contextMenu = null;
		}
		else
		{
			contextMenu = (netFrameworkElement_get((NativeControlRef*)((IntPtr)value + 28))) as System.Windows.Controls.ContextMenu;
		}
		frameworkElement.ContextMenu = contextMenu;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetHasError(CWPFFrameworkElement* a)
	{
		return System.Windows.Controls.Validation.GetHasError(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)));
	}
	/// <summary>
	/// True only when the int at offset 36 of the native object is non-zero and the element
	/// reference resolves to a non-null element. When the int is zero, the element is never
	/// resolved.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasContent(CWPFFrameworkElement* a)
	{
		if (*(int*)((IntPtr)a + 36) == 0)
		{
			return false;
		}
		int hasElement;
		if (netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)) == null)
		{
			hasElement = 0;
		}
		else
		{
			hasElement = 1;
		}
		return (byte) hasElement != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetIsKeyboardFocused(CWPFFrameworkElement* a)
	{
		return netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).IsKeyboardFocused;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetIsKeyboardFocusWithin(CWPFFrameworkElement* a)
	{
		return netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).IsKeyboardFocusWithin;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetIsVisible(CWPFFrameworkElement* a)
	{
		return netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).IsVisible;
	}
	internal static unsafe void SetSnapsToDevicePixels(CWPFFrameworkElement* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).SnapsToDevicePixels = value;
	}
	/// <summary>
	/// Drag permission goes through CGDragDrop's attached helper. Drop permission, set below, is
	/// WPF's own AllowDrop, which the DragEnter, DragOver and DragLeave events need before they
	/// fire.
	/// </summary>
	internal static unsafe void SetAllowDrag(CWPFFrameworkElement* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		allebex.CGDragDrop.SetAllowDrag(netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)), value);
	}
	internal static unsafe void SetAllowDrop(CWPFFrameworkElement* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).AllowDrop = value;
	}
	/// <summary>
	/// Maps the element's local corners (0,0) and (ActualWidth, ActualHeight) to screen coordinates
	/// and writes left, top, right and bottom as doubles at offsets 0, 8, 16 and 24 of b, then
	/// returns b. For example, an untransformed element of size 200x80 whose top-left is at screen
	/// (100, 50) yields 100, 50, 300, 130. PointToScreen requires the element to be connected to a
	/// presentation source.
	/// </summary>
	internal static unsafe CWPFRect* GetScreenBounds(CWPFFrameworkElement* a, CWPFRect* b)
	{
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		System.Windows.Point localTopLeft = new System.Windows.Point(0.0, 0.0);
		System.Windows.Point topLeft = frameworkElement.PointToScreen(localTopLeft);
		double actualHeight = frameworkElement.ActualHeight;
		double actualWidth = frameworkElement.ActualWidth;
		System.Windows.Point localBottomRight = new System.Windows.Point(actualWidth, actualHeight);
		System.Windows.Point bottomRight = frameworkElement.PointToScreen(localBottomRight);
		double bottom = bottomRight.Y;
		double right = bottomRight.X;
		double top = topLeft.Y;
		*(double*)b = topLeft.X;
		*(double*)((IntPtr)b + 8) = top;
		*(double*)((IntPtr)b + 16) = right;
		*(double*)((IntPtr)b + 24) = bottom;
		return b;
	}
	/// <summary>
	/// Records the handler with the native object through RegisterEventHandler, then subscribes a
	/// binder that forwards GotKeyboardFocus to the native event source. Plain CLR events pass null
	/// for the routed event and delegate.
	/// </summary>
	internal static unsafe void AttachGotKeyboardFocus(CWPFFrameworkElement* a, KeyboardFocusEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		KeyboardFocusChangedEventBinder binder = new KeyboardFocusChangedEventBinder(@event);
		System.Windows.Input.KeyboardFocusChangedEventHandler value = binder.OnEvent;
		frameworkElement.GotKeyboardFocus += value;
	}
	/// <summary>
	/// Unlike the plain form, the FromSource binder also receives the element pointer a, so the
	/// native callback can be given the originating element.
	/// </summary>
	internal static unsafe void AttachGotKeyboardFocusFromSource(CWPFFrameworkElement* a, KeyboardFocusElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementKeyboardFocusChangedEventBinder binder = new FrameworkElementKeyboardFocusChangedEventBinder(a, @event);
		System.Windows.Input.KeyboardFocusChangedEventHandler value = binder.OnEvent;
		frameworkElement.GotKeyboardFocus += value;
	}
	/// <summary>
	/// Registration goes to the dialog's handler object at offset 152 before the name lookup. A
	/// name that FindNodeByName resolves to a non-UIElement makes the cast throw, and registration
	/// has already happened by then.
	/// </summary>
	internal static unsafe void AttachGotKeyboardFocusToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, KeyboardFocusEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		KeyboardFocusChangedEventBinder binder = new KeyboardFocusChangedEventBinder(@event);
		System.Windows.Input.KeyboardFocusChangedEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).GotKeyboardFocus += value;
	}
	/// <summary>
	/// Mirrors the GotKeyboardFocus attach methods above for LostKeyboardFocus, in the plain,
	/// FromSource and ToDialog forms.
	/// </summary>
	internal static unsafe void AttachLostKeyboardFocus(CWPFFrameworkElement* a, KeyboardFocusEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		KeyboardFocusChangedEventBinder binder = new KeyboardFocusChangedEventBinder(@event);
		System.Windows.Input.KeyboardFocusChangedEventHandler value = binder.OnEvent;
		frameworkElement.LostKeyboardFocus += value;
	}
	internal static unsafe void AttachLostKeyboardFocusFromSource(CWPFFrameworkElement* a, KeyboardFocusElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementKeyboardFocusChangedEventBinder binder = new FrameworkElementKeyboardFocusChangedEventBinder(a, @event);
		System.Windows.Input.KeyboardFocusChangedEventHandler value = binder.OnEvent;
		frameworkElement.LostKeyboardFocus += value;
	}
	internal static unsafe void AttachLostKeyboardFocusToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, KeyboardFocusEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		KeyboardFocusChangedEventBinder binder = new KeyboardFocusChangedEventBinder(@event);
		System.Windows.Input.KeyboardFocusChangedEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).LostKeyboardFocus += value;
	}
	/// <summary>
	/// Subscribes to the bubbling KeyDown event. A child that marks the key handled stops it before
	/// it reaches this element's binder.
	/// </summary>
	internal static unsafe void AttachKeyDown(CWPFFrameworkElement* a, KeyEventPtr* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		PreviewKeyDownEventBinder binder = new PreviewKeyDownEventBinder(@event);
		System.Windows.Input.KeyEventHandler value = binder.OnEvent;
		frameworkElement.KeyDown += value;
	}
	internal static unsafe void AttachKeyDownFromSource(CWPFFrameworkElement* a, KeyElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementKeyEventBinder binder = new FrameworkElementKeyEventBinder(a, @event);
		System.Windows.Input.KeyEventHandler value = binder.OnEvent;
		frameworkElement.KeyDown += value;
	}
	internal static unsafe void AttachKeyDownToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, KeyEventPtr* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		PreviewKeyDownEventBinder binder = new PreviewKeyDownEventBinder(@event);
		System.Windows.Input.KeyEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).KeyDown += value;
	}
	/// <summary>
	/// KeyUp uses the same binder type as KeyDown; both pass KeyEventArgs, so one OnEvent signature
	/// fits both events.
	/// </summary>
	internal static unsafe void AttachKeyUp(CWPFFrameworkElement* a, KeyEventPtr* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		PreviewKeyDownEventBinder binder = new PreviewKeyDownEventBinder(@event);
		System.Windows.Input.KeyEventHandler value = binder.OnEvent;
		frameworkElement.KeyUp += value;
	}
	internal static unsafe void AttachKeyUpFromSource(CWPFFrameworkElement* a, KeyElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementKeyEventBinder binder = new FrameworkElementKeyEventBinder(a, @event);
		System.Windows.Input.KeyEventHandler value = binder.OnEvent;
		frameworkElement.KeyUp += value;
	}
	internal static unsafe void AttachKeyUpToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, KeyEventPtr* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		PreviewKeyDownEventBinder binder = new PreviewKeyDownEventBinder(@event);
		System.Windows.Input.KeyEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).KeyUp += value;
	}
	/// <summary>
	/// MouseDown bubbles, so a child that handles the press first keeps this binder from seeing it.
	/// </summary>
	internal static unsafe void AttachMouseDown(CWPFFrameworkElement* a, MouseButtonEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		MouseButtonEventBinder binder = new MouseButtonEventBinder(@event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		frameworkElement.MouseDown += value;
	}
	internal static unsafe void AttachMouseDownFromSource(CWPFFrameworkElement* a, MouseButtonElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementMouseButtonEventBinder binder = new FrameworkElementMouseButtonEventBinder(a, @event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		frameworkElement.MouseDown += value;
	}
	internal static unsafe void AttachMouseDownToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, MouseButtonEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		MouseButtonEventBinder binder = new MouseButtonEventBinder(@event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).MouseDown += value;
	}
	/// <summary>
	/// PreviewMouseDown tunnels from the root down before the children's handlers run, so this
	/// binder sees presses that a child would otherwise handle.
	/// </summary>
	internal static unsafe void AttachPreviewMouseDown(CWPFFrameworkElement* a, MouseButtonEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		MouseButtonEventBinder binder = new MouseButtonEventBinder(@event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		frameworkElement.PreviewMouseDown += value;
	}
	internal static unsafe void AttachPreviewMouseDownFromSource(CWPFFrameworkElement* a, MouseButtonElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementMouseButtonEventBinder binder = new FrameworkElementMouseButtonEventBinder(a, @event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		frameworkElement.PreviewMouseDown += value;
	}
	internal static unsafe void AttachPreviewMouseDownToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, MouseButtonEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		MouseButtonEventBinder binder = new MouseButtonEventBinder(@event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).PreviewMouseDown += value;
	}
	internal static unsafe void AttachMouseUp(CWPFFrameworkElement* a, MouseButtonEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		MouseButtonEventBinder binder = new MouseButtonEventBinder(@event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		frameworkElement.MouseUp += value;
	}
	internal static unsafe void AttachMouseUpFromSource(CWPFFrameworkElement* a, MouseButtonElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementMouseButtonEventBinder binder = new FrameworkElementMouseButtonEventBinder(a, @event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		frameworkElement.MouseUp += value;
	}
	internal static unsafe void AttachMouseUpToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, MouseButtonEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		MouseButtonEventBinder binder = new MouseButtonEventBinder(@event);
		System.Windows.Input.MouseButtonEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).MouseUp += value;
	}
	/// <summary>
	/// MouseMove fires for every pointer move over the element, so the native callback runs often
	/// during drags and hovering.
	/// </summary>
	internal static unsafe void AttachMouseMove(CWPFFrameworkElement* a, MouseMoveEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		MouseMoveEventBinder binder = new MouseMoveEventBinder(@event);
		System.Windows.Input.MouseEventHandler value = binder.OnEvent;
		frameworkElement.MouseMove += value;
	}
	internal static unsafe void AttachMouseMoveFromSource(CWPFFrameworkElement* a, MouseMoveElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementMouseMoveEventBinder binder = new FrameworkElementMouseMoveEventBinder(a, @event);
		System.Windows.Input.MouseEventHandler value = binder.OnEvent;
		frameworkElement.MouseMove += value;
	}
	internal static unsafe void AttachMouseMoveToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, MouseMoveEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		MouseMoveEventBinder binder = new MouseMoveEventBinder(@event);
		System.Windows.Input.MouseEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).MouseMove += value;
	}
	/// <summary>
	/// CGDragStarted is a routed event, so it is attached with AddHandler. The event and delegate
	/// are also passed to RegisterEventHandler, which is not the case for the plain CLR events.
	/// </summary>
	internal static unsafe void AttachDragStarted(CWPFFrameworkElement* a, DragStartedEventSource* @event)
	{
		// The delegate is built before registration so that the routed event and its exact
		// delegate instance can be recorded together with the native source.
		allebex.CGDragDrop.CGDragStartedEventHandler value = new allebex.CGDragDrop.CGDragStartedEventHandler(new DragStartedEventBinder(@event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, allebex.CGDragDrop.CGDragStartedEvent, value);
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).AddHandler(allebex.CGDragDrop.CGDragStartedEvent, value);
	}
	internal static unsafe void AttachDragStartedFromSource(CWPFFrameworkElement* a, DragStartedElementSource* @event)
	{
		// Same as AttachDragStarted, but the binder also gets the element pointer a, as in the
		// other FromSource forms.
		allebex.CGDragDrop.CGDragStartedEventHandler value = new allebex.CGDragDrop.CGDragStartedEventHandler(new FrameworkElementDragStartedEventBinder(a, @event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, allebex.CGDragDrop.CGDragStartedEvent, value);
		netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28)).AddHandler(allebex.CGDragDrop.CGDragStartedEvent, value);
	}
	/// <summary>
	/// Here registration runs after the name lookup but before the cast. A lookup that fails still
	/// leaves the handler registered with the dialog.
	/// </summary>
	internal static unsafe void AttachDragStartedToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, DragStartedEventSource* @event)
	{
		allebex.CGDragDrop.CGDragStartedEventHandler value = new allebex.CGDragDrop.CGDragStartedEventHandler(new DragStartedEventBinder(@event).OnEvent);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, allebex.CGDragDrop.CGDragStartedEvent, value, target as System.Windows.UIElement);
		((System.Windows.UIElement) target).AddHandler(allebex.CGDragDrop.CGDragStartedEvent, value);
	}
	/// <summary>
	/// DragEnter fires once when a drag first enters the element, and only if AllowDrop is set on
	/// it.
	/// </summary>
	internal static unsafe void AttachDragEnter(CWPFFrameworkElement* a, DragEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		DragEventBinder binder = new DragEventBinder(@event);
		System.Windows.DragEventHandler value = binder.OnEvent;
		frameworkElement.DragEnter += value;
	}
	internal static unsafe void AttachDragEnterFromSource(CWPFFrameworkElement* a, DragElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementDragEventBinder binder = new FrameworkElementDragEventBinder(a, @event);
		System.Windows.DragEventHandler value = binder.OnEvent;
		frameworkElement.DragEnter += value;
	}
	internal static unsafe void AttachDragEnterToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, DragEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		DragEventBinder binder = new DragEventBinder(@event);
		System.Windows.DragEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).DragEnter += value;
	}
	/// <summary>
	/// DragOver fires repeatedly while the drag moves over the element, so its callback runs many
	/// times per drag.
	/// </summary>
	internal static unsafe void AttachDragOver(CWPFFrameworkElement* a, DragEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		DragEventBinder binder = new DragEventBinder(@event);
		System.Windows.DragEventHandler value = binder.OnEvent;
		frameworkElement.DragOver += value;
	}
	internal static unsafe void AttachDragOverFromSource(CWPFFrameworkElement* a, DragElementSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		FrameworkElementDragEventBinder binder = new FrameworkElementDragEventBinder(a, @event);
		System.Windows.DragEventHandler value = binder.OnEvent;
		frameworkElement.DragOver += value;
	}
	internal static unsafe void AttachDragOverToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, DragEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((IntPtr)dialog + 152), @event, null, null);
		object target = FindNodeByName((CWPFWndBase*)dialog, name);
		DragEventBinder binder = new DragEventBinder(@event);
		System.Windows.DragEventHandler value = binder.OnEvent;
		((System.Windows.UIElement) target).DragOver += value;
	}
	/// <summary>
	/// DragLeave fires when the drag exits the element without dropping on it.
	/// </summary>
	internal static unsafe void AttachDragLeave(CWPFFrameworkElement* a, DragEventSource* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((IntPtr)a + 28));
		DragEventBinder binder = new DragEventBinder(@event);
		System.Windows.DragEventHandler value = binder.OnEvent;
		frameworkElement.DragLeave += value;
	}
}
