/*
 * Connects native dialog, grid, colour-picker and combo-box objects to their managed WPF controls.
 * Most binding methods wrap a native event source in a small binding object. That object's OnEvent
 * delegate becomes the managed handler: the method records the source through RegisterEventHandler
 * and then attaches the delegate to the control. Grid-pointer overloads use the native grid itself
 * as the handler list and reach the managed grid through the control reference at offset 28.
 * Name-and-dialog overloads use the list at offset 152 of the dialog and find the control with
 * FindNodeByName. Routed events pass their identifier and delegate to RegisterEventHandler and
 * attach with AddHandler, while plain CLR events register with null for both and attach with +=.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;


#nullable enable
partial class Module1
{

	/// <summary>
	/// Binding by name registers the handler with the dialog's handler list at offset 152, not with
	/// a grid object. The control is looked up by name, so the name must match a node in this
	/// dialog or the AddHandler call meets a null control.
	/// </summary>
	internal unsafe static void BindCellEditBeginning (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeCancelEditSource* @event)
	{
		// The handler is created once and the same delegate is both registered with RegisterEventHandler and
		// attached to the control, so both sides hold the same instance.
		Xceed.Wpf.DataGrid.CancelRoutedEventHandler eventHandler = new CancelableEditEventBinding(@event).OnEvent;

		// The as cast yields null both when no node has this name and when the node is not a
		// CGLXceedDataGrid. The lookup has to come before RegisterEventHandler because the control
		// is its last argument.
		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		// RegisterEventHandler runs before AddHandler and records the control, so the registration is made even when the
		// name lookup fails, and closing the dialog removes the handler from the control.
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Cell.EditBeginningEvent, eventHandler, control);
		// With a null control this call throws NullReferenceException, and the registration made
		// on the previous line is left in place.
		control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditBeginningEvent, eventHandler);
	}


	/// <summary>
	/// Grid-pointer form: the native grid is cast to CWPFEventHandler and serves as the handler
	/// list. Unlike the name form, no control is passed to RegisterEventHandler.
	/// </summary>
	internal unsafe static void BindCellEditBegun (CWPFCGLXceedDataGrid* grid, NativeRoutedEventSource* @event)
	{
			System.Windows.RoutedEventHandler routedEventWrapper = new RoutedEventBinder(@event).OnEvent;

			// Registration comes before the managed grid is fetched, so it is recorded even if the
			// reference at offset 28 holds no CGLXceedDataGrid.
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Cell.EditBegunEvent, routedEventWrapper);

			// The element held in the control reference at offset 28 must be a CGLXceedDataGrid.
			// Otherwise the as cast yields null and AddHandler throws.
			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditBegunEvent, routedEventWrapper);
	}


	/// <summary>
	/// The overload is picked by the event pointer's type. A NativeCellEditSource gets a
	/// DataGridEditRoutedEventBinding, which also holds the native grid pointer, while a
	/// NativeRoutedEventSource gets a RoutedEventBinder holding only the event.
	/// </summary>
	internal unsafe static void BindCellEditBegun (CWPFCGLXceedDataGrid* grid, NativeCellEditSource* @event)
	{
			System.Windows.RoutedEventHandler eventHandler = new DataGridEditRoutedEventBinding(grid, @event).OnEvent;

			// The delegate registered here is the instance passed to AddHandler below, so both
			// calls refer to one handler object.
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Cell.EditBegunEvent, eventHandler);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditBegunEvent, eventHandler);
	}


	/// <summary>
	/// Name form of EditBegun: the dialog's list at offset 152 receives the registration, and the
	/// grid is found by name instead of through a grid pointer.
	/// </summary>
	internal unsafe static void BindCellEditBegun (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
		System.Windows.RoutedEventHandler eventWrapper = new RoutedEventBinder(@event).OnEvent;

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		// The found control is passed along so the registration knows which element the handler
		// belongs to, even though it may be null.
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Cell.EditBegunEvent, eventWrapper, control);
		control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditBegunEvent, eventWrapper);
	}


	/// <summary>
	/// Ending and Beginning events use CancelRoutedEventHandler, whose arguments can cancel the
	/// edit. Begun and Ended use plain RoutedEventHandler.
	/// </summary>
	internal unsafe static void BindCellEditEnding (CWPFCGLXceedDataGrid* grid, NativeCancelEditSource* @event)
	{
			Xceed.Wpf.DataGrid.CancelRoutedEventHandler routedEventWrapper = new CancelableEditEventBinding(@event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Cell.EditEndingEvent, routedEventWrapper);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, routedEventWrapper);
	}


	/// <summary>
	/// The grid-aware cancelable variant: DataGridCancelableEditEventBinding keeps both the grid
	/// pointer and the event, where CancelableEditEventBinding keeps only the event.
	/// </summary>
	internal unsafe static void BindCellEditEnding (CWPFCGLXceedDataGrid* grid, NativeDataGridCancelableEditEvent* @event)
	{
			Xceed.Wpf.DataGrid.CancelRoutedEventHandler eventHandler = new DataGridCancelableEditEventBinding(grid, @event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Cell.EditEndingEvent, eventHandler);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, eventHandler);
	}


	/// <summary>
	/// Same shape as BindCellEditBeginning's name form, with Cell.EditEndingEvent as the routed
	/// event.
	/// </summary>
	internal unsafe static void BindCellEditEnding (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeCancelEditSource* @event)
	{
		Xceed.Wpf.DataGrid.CancelRoutedEventHandler eventWrapper = new CancelableEditEventBinding(@event).OnEvent;

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Cell.EditEndingEvent, eventWrapper, control);
		control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, eventWrapper);
	}


	/// <summary>
	/// Ended fires after the edit is finished, so the handler is a plain RoutedEventHandler with
	/// nothing to cancel.
	/// </summary>
	internal unsafe static void BindCellEditEnded (CWPFCGLXceedDataGrid* grid, NativeRoutedEventSource* @event)
	{
			System.Windows.RoutedEventHandler routedEventWrapper = new RoutedEventBinder(@event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Cell.EditEndedEvent, routedEventWrapper);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, routedEventWrapper);
	}


	internal unsafe static void BindCellEditEnded (CWPFCGLXceedDataGrid* grid, NativeCellEditSource* @event)
	{
			System.Windows.RoutedEventHandler eventHandler = new DataGridEditRoutedEventBinding(grid, @event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Cell.EditEndedEvent, eventHandler);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, eventHandler);
	}


	/// <summary>
	/// Name form: lookup, then registration with the control, then AddHandler, in that order.
	/// </summary>
	internal unsafe static void BindCellEditEnded (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
		System.Windows.RoutedEventHandler eventWrapper = new RoutedEventBinder(@event).OnEvent;

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Cell.EditEndedEvent, eventWrapper, control);
		control.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, eventWrapper);
	}


	/// <summary>
	/// Row overloads mirror the cell overloads, using Row routed events in place of Cell ones, with
	/// the same three shapes: grid pointer, grid pointer with grid-aware binding, and name with
	/// dialog.
	/// </summary>
	internal unsafe static void BindRowEditBeginning (CWPFCGLXceedDataGrid* grid, NativeCancelEditSource* @event)
	{
			Xceed.Wpf.DataGrid.CancelRoutedEventHandler routedEventWrapper = new CancelableEditEventBinding(@event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditBeginningEvent, routedEventWrapper);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditBeginningEvent, routedEventWrapper);
	}


	/// <summary>
	/// The grid-aware binding gets the same native grid pointer that is cast to CWPFEventHandler
	/// for the registration.
	/// </summary>
	internal unsafe static void BindRowEditBeginning (CWPFCGLXceedDataGrid* grid, NativeDataGridCancelableEditEvent* @event)
	{
			Xceed.Wpf.DataGrid.CancelRoutedEventHandler eventHandler = new DataGridCancelableEditEventBinding(grid, @event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditBeginningEvent, eventHandler);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditBeginningEvent, eventHandler);
	}


	/// <summary>
	/// Row.EditBeginningEvent is attached to the grid itself, so the handler sees the event from
	/// any row inside it.
	/// </summary>
	internal unsafe static void BindRowEditBeginning (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeCancelEditSource* @event)
	{
		Xceed.Wpf.DataGrid.CancelRoutedEventHandler eventWrapper = new CancelableEditEventBinding(@event).OnEvent;

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Row.EditBeginningEvent, eventWrapper, control);
		control.AddHandler(Xceed.Wpf.DataGrid.Row.EditBeginningEvent, eventWrapper);
	}


	internal unsafe static void BindRowEditBegun (CWPFCGLXceedDataGrid* grid, NativeRoutedEventSource* @event)
	{
			System.Windows.RoutedEventHandler routedEventWrapper = new RoutedEventBinder(@event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditBegunEvent, routedEventWrapper);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditBegunEvent, routedEventWrapper);
	}


	internal unsafe static void BindRowEditBegun (CWPFCGLXceedDataGrid* grid, NativeCellEditSource* @event)
	{
			System.Windows.RoutedEventHandler eventHandler = new DataGridEditRoutedEventBinding(grid, @event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditBegunEvent, eventHandler);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditBegunEvent, eventHandler);
	}


	/// <summary>
	/// The named node must be the grid control. A node of another type makes the as cast null and
	/// AddHandler throw.
	/// </summary>
	internal unsafe static void BindRowEditBegun (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
		System.Windows.RoutedEventHandler eventWrapper = new RoutedEventBinder(@event).OnEvent;

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Row.EditBegunEvent, eventWrapper, control);
		control.AddHandler(Xceed.Wpf.DataGrid.Row.EditBegunEvent, eventWrapper);
	}


	/// <summary>
	/// Cancelable row-ending event, wrapped by CancelableEditEventBinding like the cell version.
	/// </summary>
	internal unsafe static void BindRowEditEnding (CWPFCGLXceedDataGrid* grid, NativeCancelEditSource* @event)
	{
			Xceed.Wpf.DataGrid.CancelRoutedEventHandler routedEventWrapper = new CancelableEditEventBinding(@event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditEndingEvent, routedEventWrapper);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditEndingEvent, routedEventWrapper);
	}


	internal unsafe static void BindRowEditEnding (CWPFCGLXceedDataGrid* grid, NativeDataGridCancelableEditEvent* @event)
	{
			Xceed.Wpf.DataGrid.CancelRoutedEventHandler eventHandler = new DataGridCancelableEditEventBinding(grid, @event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditEndingEvent, eventHandler);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditEndingEvent, eventHandler);
	}


	internal unsafe static void BindRowEditEnding (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeCancelEditSource* @event)
	{
		Xceed.Wpf.DataGrid.CancelRoutedEventHandler eventWrapper = new CancelableEditEventBinding(@event).OnEvent;

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Row.EditEndingEvent, eventWrapper, control);
		control.AddHandler(Xceed.Wpf.DataGrid.Row.EditEndingEvent, eventWrapper);
	}


	/// <summary>
	/// Row-ended counterpart of BindCellEditEnded, using Row.EditEndedEvent.
	/// </summary>
	internal unsafe static void BindRowEditEnded (CWPFCGLXceedDataGrid* grid, NativeRoutedEventSource* @event)
	{
			System.Windows.RoutedEventHandler routedEventWrapper = new RoutedEventBinder(@event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditEndedEvent, routedEventWrapper);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditEndedEvent, routedEventWrapper);
	}


	internal unsafe static void BindRowEditEnded (CWPFCGLXceedDataGrid* grid, NativeCellEditSource* @event)
	{
			System.Windows.RoutedEventHandler eventHandler = new DataGridEditRoutedEventBinding(grid, @event).OnEvent;

			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, Xceed.Wpf.DataGrid.Row.EditEndedEvent, eventHandler);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(Xceed.Wpf.DataGrid.Row.EditEndedEvent, eventHandler);
	}


	/// <summary>
	/// Name form of the row-ended binding, with the handler list at dialog offset 152.
	/// </summary>
	internal unsafe static void BindRowEditEnded (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
		System.Windows.RoutedEventHandler eventWrapper = new RoutedEventBinder(@event).OnEvent;

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, Xceed.Wpf.DataGrid.Row.EditEndedEvent, eventWrapper, control);
		control.AddHandler(Xceed.Wpf.DataGrid.Row.EditEndedEvent, eventWrapper);
	}


	/// <summary>
	/// Events that are plain CLR events, not routed events, are registered with RegisterEventHandler using a null
	/// routed event and a null handler. Only the subscription with += on the control attaches the
	/// handler.
	/// </summary>
	internal unsafe static void BindCGDataValidation (CWPFCGLXceedDataGrid* grid, NativeDataValidationEvent* @event)
	{
			// Because the routed event and handler are null, the registration records only the
			// event source. The delegate exists only in the += subscription below.
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			// The as cast must give a CGLXceedDataGrid, since subscribing with += on a null
			// control throws NullReferenceException.
			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			// Unlike the routed overloads, the handler is created after registration, because
			// RegisterEventHandler does not take it here.
			allebex.CGDataValidationEventHandler eventHandler = new DataValidationEventBinder(@event).OnEvent;

			control.CGDataValidation += eventHandler;
	}


	internal unsafe static void BindCGDataValidation (CWPFCGLXceedDataGrid* grid, NativeDataGridDataValidationEvent* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			// The grid-aware binding receives the native grid pointer as well as the event.
			allebex.CGDataValidationEventHandler eventHandler = new DataGridDataValidationEventBinding(grid, @event).OnEvent;

			control.CGDataValidation += eventHandler;
	}


	/// <summary>
	/// Name form of a CLR-event binding: registration with the dialog list happens before the
	/// lookup and carries no control, unlike the routed name forms.
	/// </summary>
	internal unsafe static void BindCGDataValidation (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeDataValidationEvent* @event)
	{
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, null, null);

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		allebex.CGDataValidationEventHandler eventHandler = new DataValidationEventBinder(@event).OnEvent;

		control.CGDataValidation += eventHandler;
	}


	/// <summary>
	/// InitializingInsertionRow is a CLR event taking EventHandler of
	/// InitializingInsertionRowEventArgs, so it follows the null-registration pattern.
	/// </summary>
	internal unsafe static void BindInitializingInsertionRow (CWPFCGLXceedDataGrid* grid, NativeInitializingInsertionRowEvent* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			EventHandler<Xceed.Wpf.DataGrid.InitializingInsertionRowEventArgs> eventHandler = new InitializingInsertionRowEventBinding(@event).OnEvent;

			control.InitializingInsertionRow += eventHandler;
	}


	/// <summary>
	/// The grid-aware insertion-row binding gets the grid pointer in addition to the event.
	/// </summary>
	internal unsafe static void BindInitializingInsertionRow (CWPFCGLXceedDataGrid* grid, NativeDataGridInitializingInsertionRowEvent* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			EventHandler<Xceed.Wpf.DataGrid.InitializingInsertionRowEventArgs> eventHandler = new DataGridInitializingInsertionRowEventBinding(grid, @event).OnEvent;

			control.InitializingInsertionRow += eventHandler;
	}


	/// <summary>
	/// A failed name lookup leaves control null, so += throws after the registration has been
	/// recorded.
	/// </summary>
	internal unsafe static void BindInitializingInsertionRow (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeInitializingInsertionRowEvent* @event)
	{
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, null, null);

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		EventHandler<Xceed.Wpf.DataGrid.InitializingInsertionRowEventArgs> eventHandler = new InitializingInsertionRowEventBinding(@event).OnEvent;

		control.InitializingInsertionRow += eventHandler;
	}


	/// <summary>
	/// The subscription is made on the grid's ItemsSource rather than on the grid. ItemsSource must
	/// already be a DataGridCollectionViewBase when this runs, or the as cast gives null and +=
	/// throws.
	/// </summary>
	internal unsafe static void BindNewItemCommitted (CWPFCGLXceedDataGrid* grid, NativeNewItemCommittedEvent* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			// Setting ItemsSource to a different view later does not move this handler, which
			// stays subscribed to the view that was current here.
			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			EventHandler<Xceed.Wpf.DataGrid.DataGridItemEventArgs> eventHandler = new NewItemCommittedEventBinding(@event).OnEvent;

			(control.ItemsSource as Xceed.Wpf.DataGrid.DataGridCollectionViewBase).NewItemCommitted += eventHandler;
	}


	internal unsafe static void BindNewItemCommitted (CWPFCGLXceedDataGrid* grid, NativeDataGridNewItemCommittedEvent* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			// The grid-aware form passes the grid pointer to DataGridNewItemCommittedEventBinding.
			EventHandler<Xceed.Wpf.DataGrid.DataGridItemEventArgs> eventHandler = new DataGridNewItemCommittedEventBinding(grid, @event).OnEvent;

			(control.ItemsSource as Xceed.Wpf.DataGrid.DataGridCollectionViewBase).NewItemCommitted += eventHandler;
	}


	/// <summary>
	/// Name form: the grid is looked up by name, and its ItemsSource is then subscribed.
	/// </summary>
	internal unsafe static void BindNewItemCommitted (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeNewItemCommittedEvent* @event)
	{
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, null, null);

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		EventHandler<Xceed.Wpf.DataGrid.DataGridItemEventArgs> eventHandler = new NewItemCommittedEventBinding(@event).OnEvent;

		(control.ItemsSource as Xceed.Wpf.DataGrid.DataGridCollectionViewBase).NewItemCommitted += eventHandler;
	}


	/// <summary>
	/// The filter is applied only when ItemsSource is a DataGridCollectionView; otherwise the
	/// method returns silently without setting a filter, though RegisterEventHandler has already recorded the event.
	/// </summary>
	internal unsafe static void BindFilter (CWPFCGLXceedDataGrid* grid, NativeFilterEvent* @event)
	{
			// The event is registered with null routed event and handler, as for the CLR events,
			// even though nothing is subscribed.
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			// The is-pattern accepts only a DataGridCollectionView, narrower than the
			// DataGridCollectionViewBase that NewItemCommitted accepts.
			if (control.ItemsSource is Xceed.Wpf.DataGrid.DataGridCollectionView dataGridCollectionView)
			{
				// The 32-bit value at offset 56 of the native grid is read as a CWPFMatrixBase
				// pointer. That pointer is given to the filter object together with the event
				// source.
				var filterEvent2Ref = new CWPFFilterEvent2Ref(@event, (CWPFMatrixBase*)*(int*)((byte*)grid + 56));
				// Assigning Filter replaces any filter set earlier, so after two BindFilter calls
				// on one grid only the later event filters rows.
				dataGridCollectionView.Filter = filterEvent2Ref.Filter;
			}
	}


	/// <summary>
	/// PreviewMouseDoubleClick is attached through its CLR event with +=. It therefore takes the
	/// null-registration path, not the AddHandler path used for edit events.
	/// </summary>
	internal unsafe static void BindPreviewMouseDoubleClick (CWPFCGLXceedDataGrid* grid, MouseButtonEventSource* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			MouseButtonEventHandler eventWrapper = new PreviewMouseDoubleClickEventBinding(@event).OnEvent;

			control.PreviewMouseDoubleClick += eventWrapper;
	}


	/// <summary>
	/// The grid-aware double-click binding holds the grid pointer as well as the event.
	/// </summary>
	internal unsafe static void BindPreviewMouseDoubleClick (CWPFCGLXceedDataGrid* grid, NativeDataGridPreviewMouseDoubleClickEvent* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			MouseButtonEventHandler eventHandler = new DataGridPreviewMouseDoubleClickEventBinding(grid, @event).OnEvent;

			control.PreviewMouseDoubleClick += eventHandler;
	}


	/// <summary>
	/// Name form: a null control from the lookup makes the += subscription throw.
	/// </summary>
	internal unsafe static void BindPreviewMouseDoubleClick (NativeAtl.NativeString* name, CWPFDialog* dialog, MouseButtonEventSource* @event)
	{
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, null, null);

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedDataGrid;
		MouseButtonEventHandler eventWrapper = new PreviewMouseDoubleClickEventBinding(@event).OnEvent;

		control.PreviewMouseDoubleClick += eventWrapper;
	}


	/// <summary>
	/// ButtonBase.ClickEvent is a bubbling routed event, so a handler added on the grid receives
	/// Click from any button inside the grid.
	/// </summary>
	internal unsafe static void BindButtonClick (CWPFCGLXceedDataGrid* grid, NativeRoutedEventSource* @event)
	{
			System.Windows.RoutedEventHandler routedEventWrapper = new RoutedEventBinder(@event).OnEvent;

			// As with the edit events, the routed event and delegate are recorded before the grid
			// is fetched.
			Module1.RegisterEventHandler((CWPFEventHandler*)grid, @event, System.Windows.Controls.Primitives.ButtonBase.ClickEvent, routedEventWrapper);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)grid + 28)) as allebex.CGLXceedDataGrid;
			control.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, routedEventWrapper);
	}


	/// <summary>
	/// The U1 marshalling returns the bool as a single byte to the native caller. The window
	/// pointer is stored at offset 36 before the managed picker is created.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InitializeColorPicker (CWPFCGLXceedColorPicker* colorPicker, CWPFWndBase* wnd)
	{
		*(CWPFWndBase**)((byte*)colorPicker + 36) = wnd;
		// The new picker must be stored at offset 28 before the next line, which reads it back
		// through netFrameworkElement_get to set its Name.
		Module1.netFrameworkElement_set((NativeControlRef*)((byte*)colorPicker + 28), new allebex.CGLXceedColorPicker());
		// The element's Name is built from the native string at offset 24. Name-based lookups such
		// as FindNodeByName can match only if this string is the name they search for.
		Module1.netFrameworkElement_get((NativeControlRef*)((byte*)colorPicker + 28)).Name = Module1.GetCachedString(new string(Module1.GetNativeStringChars((NativeAtl.NativeString2*)((byte*)colorPicker + 24))));
		*(sbyte*)((byte*)colorPicker + 40) = 1;
		// Always returns true. The byte at offset 40 was set to 1 just before.
		return true;
	}


	/// <summary>
	/// IsNativeStringEmpty decides between the two branches: when it returns true, LabelText is cleared to null,
	/// otherwise it is set to the converted string.
	/// </summary>
	internal unsafe static void SetColorPickerLabel (CWPFCGLXceedColorPicker* colorPicker, NativeAtl.NativeString* value)
	{
		// Both branches fetch the picker from offset 28. If it is not a CGLXceedColorPicker, the
		// as cast yields null and setting LabelText throws.
		if (Module1.IsNativeStringEmpty((NativeAtl.NativeString2*)value))
			(Module1.netFrameworkElement_get((NativeControlRef*)((byte*)colorPicker + 28)) as allebex.CGLXceedColorPicker).LabelText = null;
		else
			(Module1.netFrameworkElement_get((NativeControlRef*)((byte*)colorPicker + 28)) as allebex.CGLXceedColorPicker).LabelText = Module1.GetCachedString(new string(Module1.GetNativeStringChars((NativeAtl.NativeString2*)value)));
	}


	internal unsafe static uint GetSelectedColorRef (CWPFCGLXceedColorPicker* colorPicker)
	{
		// uint.MaxValue (0xFFFFFFFF) stands for no colour. It is returned when SelectedColor is
		// null, and SetSelectedColorRef maps it back to null.
		uint num = uint.MaxValue;
		if ((Module1.netFrameworkElement_get((NativeControlRef*)((byte*)colorPicker + 28)) as allebex.CGLXceedColorPicker).SelectedColor is Color color)
		{
			// The converted value is kept only when its high byte is nonzero, with that byte then
			// cleared. For example, 0xFF336699 becomes 0x00336699, and 0x00336699 becomes
			// uint.MaxValue.
			num = Module1.Color2COLORREF(color, true);
			num = ((num & 0xFF000000u) != 0) ? (num & 0xFFFFFF) : uint.MaxValue;
		}
		// Any value returned other than uint.MaxValue has a zero high byte, so it cannot be
		// confused with the no-colour value.
		return num;
	}


	/// <summary>
	/// uint.MaxValue clears the selection to null, and any other value is converted with
	/// COLORREF2Color. Values from GetSelectedColorRef therefore round-trip, including no colour.
	/// </summary>
	internal unsafe static void SetSelectedColorRef (CWPFCGLXceedColorPicker* colorPicker, uint value)
	{
		(Module1.netFrameworkElement_get((NativeControlRef*)((byte*)colorPicker + 28)) as allebex.CGLXceedColorPicker).SelectedColor = ((value != uint.MaxValue) ? new Color?(Module1.COLORREF2Color(value, false)) : ((Color?)null));
	}


	/// <summary>
	/// The colour picker registers with RegisterEventHandler through its own pointer, the same way grid overloads
	/// do.
	/// </summary>
	internal unsafe static void BindSelectedColorChanged (CWPFCGLXceedColorPicker* colorPicker, NativeColorChangedSource* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)colorPicker, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)colorPicker + 28)) as allebex.CGLXceedColorPicker;
			// The handler type is RoutedPropertyChangedEventHandler of Color?, so its old and new
			// values may be null when the selection is cleared.
			RoutedPropertyChangedEventHandler<Color?> eventWrapper = new SelectedColorChangedEventBinding(@event).OnEvent;

			control.SelectedColorChanged += eventWrapper;
	}


	/// <summary>
	/// The grid-source variant passes the picker pointer into ColorPickerEventBinding alongside the
	/// event.
	/// </summary>
	internal unsafe static void BindSelectedColorChanged (CWPFCGLXceedColorPicker* colorPicker, NativeColorChangedGridSource* @event)
	{
			Module1.RegisterEventHandler((CWPFEventHandler*)colorPicker, @event, null, null);

			var control = Module1.netFrameworkElement_get((NativeControlRef*)((byte*)colorPicker + 28)) as allebex.CGLXceedColorPicker;
			RoutedPropertyChangedEventHandler<Color?> eventHandler = new ColorPickerEventBinding(colorPicker, @event).OnEvent;

			control.SelectedColorChanged += eventHandler;
	}


	/// <summary>
	/// Name form: the node must be a CGLXceedColorPicker. A node of another type makes the as cast
	/// null and += throw.
	/// </summary>
	internal unsafe static void BindSelectedColorChanged (NativeAtl.NativeString* name, CWPFDialog* dialog, NativeColorChangedSource* @event)
	{
		Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), @event, null, null);

		var control = Module1.FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGLXceedColorPicker;
		RoutedPropertyChangedEventHandler<Color?> eventWrapper = new SelectedColorChangedEventBinding(@event).OnEvent;

		control.SelectedColorChanged += eventWrapper;
	}


	/// <summary>
	/// Same steps as InitializeColorPicker, but the managed control comes from
	/// CGLXceedMCComboBoxHelper.Create(), and the native object is a NativeMCComboBox.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InitializeMCComboBox (NativeMCComboBox* comboBox, CWPFWndBase* wnd)
	{
		*(CWPFWndBase**)((byte*)comboBox + 36) = wnd;
		// The created element is stored first, because the next line reads it back from offset 28
		// to set its Name.
		Module1.netFrameworkElement_set((NativeControlRef*)((byte*)comboBox + 28), allebex.CGLXceedMCComboBoxHelper.Create());
		Module1.netFrameworkElement_get((NativeControlRef*)((byte*)comboBox + 28)).Name = Module1.GetCachedString(new string(Module1.GetNativeStringChars((NativeAtl.NativeString2*)((byte*)comboBox + 24))));
		*(sbyte*)((byte*)comboBox + 40) = 1;
		// Always returns true. The byte at offset 40 was set to 1 just before.
		return true;
	}


	/// <summary>
	/// A null matrix binds null as the rows source; otherwise GetRowsEnumerable supplies the rows.
	/// </summary>
	internal unsafe static void BindMatrix (NativeMCComboBox* comboBox, CWPFMatrixBase* matrix)
	{
		// The pointer at offset 56 is written only after the helper call returns, so if the helper
		// throws, offset 56 still holds the previous matrix.
		allebex.CGLXceedMCComboBoxHelper.BindMatrix(Module1.netFrameworkElement_get((NativeControlRef*)((byte*)comboBox + 28)), (matrix != null) ? Module1.GetRowsEnumerable(matrix) : null);
		*(CWPFMatrixBase**)((byte*)comboBox + 56) = matrix;
	}


}
