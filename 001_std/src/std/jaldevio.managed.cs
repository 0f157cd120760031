/*
 * Connects WPF and third-party controls to native code that is held only by pointer.
 * NativeHwndHostWrapper lets a native owner build, move, focus and destroy a child window inside
 * the WPF tree. Most of the binding classes keep a native event pointer and forward a control's
 * event arguments to Module1.DispatchEvent, dropping the sender. CWPFMatrixRef is an observable
 * list of CWPFMatrixRowRef rows, each a view over one native row of strings. The grid's new-item
 * events create, append or drop native rows, and rows are read and written by column through an
 * indexer, through dynamic members named by column number, or by enumeration. Smaller adapters
 * pass a double-to-text formatter, a workflow callback and a grid filter predicate through to
 * native code.
 */
#pragma warning disable
#nullable disable

internal partial class NativeHwndHostWrapper : System.Windows.Interop.HwndHost
{
    /// <summary>
    /// Holds the native child window from BuildWindowCore until DestroyWindowCore and is null
    /// otherwise; OnWindowPositionChanged relies on that null to skip moving a window that does not
    /// exist.
    /// </summary>
    public unsafe WindowHandle* m_Wnd;
    /// <summary>
    /// The native owner is only borrowed: every callback hands it back to Module1 and nothing in
    /// this class frees it, so it must outlive the host.
    /// </summary>
    protected unsafe NativeHwndHost* m_Owner;
    public unsafe NativeHwndHostWrapper(NativeHwndHost* owner)
    {
        m_Wnd = null;
        m_Owner = owner;
    }

    /// <summary>
    /// There is no managed state to release, but Dispose still calls this before the base cleanup.
    /// </summary>
    private void DisposeManaged()
    {
    }

    /// <summary>
    /// WPF calls this when the host needs its window; the returned HandleRef pairs the handle with
    /// this wrapper, so the wrapper stays reachable while WPF uses the handle.
    /// </summary>
    protected override unsafe System.Runtime.InteropServices.HandleRef BuildWindowCore(System.Runtime.InteropServices.HandleRef hwndParent)
    {
        // The native owner creates its window as a child of the host's parent.
        m_Wnd = Module1.NativeHwndHost_BuildWindowCore(m_Owner, (WindowHandle*)hwndParent.Handle);
        return new System.Runtime.InteropServices.HandleRef(this, (System.IntPtr)m_Wnd);
    }

    protected override unsafe void DestroyWindowCore(System.Runtime.InteropServices.HandleRef hwnd)
    {
        // WPF calls this when the hosted window is torn down; clearing m_Wnd afterwards stops
        // later position changes from moving a handle that is gone.
        Module1.NativeHwndHost_DestroyWindowCore(m_Owner, (WindowHandle*)hwnd.Handle);
        m_Wnd = null;
    }

    protected override unsafe void OnWindowPositionChanged(System.Windows.Rect rcBoundingBox)
    {
        base.OnWindowPositionChanged(rcBoundingBox);
        if (m_Wnd != null)
        {
            int left, top, width;
            // The int casts truncate toward zero, so a box at Left 10.7, Top 20.2, Width 100.9 and
            // Height 50.5 moves the window to 10, 20 with a size of 100 by 50.
            int height = (int)rcBoundingBox.Height;
            width = (int)rcBoundingBox.Width;
            top = (int)rcBoundingBox.Top;
            left = (int)rcBoundingBox.Left;
            Module1.MoveWindow(m_Wnd, left, top, width, height, 1);
        }
        // Keeps the wrapper reachable until MoveWindow has returned, so it cannot be finalized
        // while the native call is still using its fields.
        System.GC.KeepAlive(this);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected override unsafe bool TabIntoCore(System.Windows.Input.TraversalRequest request)
    {
        // Tabbing in counts as a success only when SetFocus returns a non-null handle.
        bool focused = Module1.SetFocus(m_Wnd) != null;
        System.GC.KeepAlive(this);
        return focused;
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        // When disposing is true, managed cleanup runs first and the finally makes sure HwndHost's
        // own disposal still runs if it throws; the finalizer path (false) goes straight to the
        // base.
        if (disposing)
        {
            try
            {
                DisposeManaged();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}

/// <summary>
/// Forwards each InkCanvas stroke-collected event to one native event; the sender is dropped, so
/// the native side sees only the arguments.
/// </summary>
internal class StrokeCollectedEventBinding
{
    /// <summary>
    /// Only stored and never freed here, so the native event must stay valid for as long as OnEvent
    /// is subscribed; the same holds for every event pointer below.
    /// </summary>
    private unsafe NativeStrokeCollectedEvent* m_Event;
    public unsafe StrokeCollectedEventBinding(NativeStrokeCollectedEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.InkCanvasStrokeCollectedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

/// <summary>
/// Does the same forwarding as StrokeCollectedEventBinding, but to a native event type that is tied
/// to a CWPFInkCanvas.
/// </summary>
internal class InkCanvasEventBinding
{
    private unsafe CWPFInkCanvas* m_Element;
    private unsafe NativeInkCanvasEvent* m_Event;
    public unsafe InkCanvasEventBinding(CWPFInkCanvas* element, NativeInkCanvasEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.InkCanvasStrokeCollectedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class InkCanvasStrokeEventBinding
{
    private unsafe CWPFInkCanvas* m_Element;
    private unsafe NativeInkStrokeEvent* m_Event;
    public unsafe InkCanvasStrokeEventBinding(CWPFInkCanvas* element, NativeInkStrokeEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    /// <summary>
    /// Takes plain RoutedEventArgs, so OnEvent matches RoutedEventHandler and can be attached to
    /// any routed event of the canvas that uses it.
    /// </summary>
    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class LoadCompletedEventBinding
{
    private unsafe NativeLoadCompletedEvent* m_Event;
    public unsafe LoadCompletedEventBinding(NativeLoadCompletedEvent* @event)
    {
        m_Event = @event;
    }

    /// <summary>
    /// Passes WPF NavigationEventArgs to the native load-completed event unchanged.
    /// </summary>
    public unsafe void OnEvent(object sender, System.Windows.Navigation.NavigationEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class WebBrowserEventBinding
{
    private unsafe CWPFWebBrowser* m_Element;
    private unsafe NativeLoadCompletedDialogEvent* m_Event;
    public unsafe WebBrowserEventBinding(CWPFWebBrowser* element, NativeLoadCompletedDialogEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Navigation.NavigationEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class NavigatingEventBinding
{
    private unsafe NativeNavigatingEvent* m_Event;
    public unsafe NavigatingEventBinding(NativeNavigatingEvent* @event)
    {
        m_Event = @event;
    }

    /// <summary>
    /// The arguments object itself is passed on, so any Cancel set on it during DispatchEvent is
    /// what the navigation sees once this handler returns.
    /// </summary>
    public unsafe void OnEvent(object sender, System.Windows.Navigation.NavigatingCancelEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class WebBrowserNavigationEventBinding
{
    private unsafe CWPFWebBrowser* m_Element;
    private unsafe NativeNavigatingDialogEvent* m_Event;
    public unsafe WebBrowserNavigationEventBinding(CWPFWebBrowser* element, NativeNavigatingDialogEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Navigation.NavigatingCancelEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

/// <summary>
/// Only stores its native event pointer; this class has no handler method.
/// </summary>
internal class CWPFDocumentTitleChangedEventRef
{
    private unsafe NativeDocumentTitleEvent* m_Event;
    public unsafe CWPFDocumentTitleChangedEventRef(NativeDocumentTitleEvent* @event)
    {
        m_Event = @event;
    }
}

/// <summary>
/// Like CWPFDocumentTitleChangedEventRef, this class holds only a native event pointer.
/// </summary>
internal class CWPFNewWindow3EventRef
{
    private unsafe NativeNewWindow3Event* m_Event;
    public unsafe CWPFNewWindow3EventRef(NativeNewWindow3Event* @event)
    {
        m_Event = @event;
    }
}

internal class JavascriptMessageReceivedEventBinding
{
    private unsafe NativeJavascriptMessageEvent* m_Event;
    public unsafe JavascriptMessageReceivedEventBinding(NativeJavascriptMessageEvent* @event)
    {
        m_Event = @event;
    }

    /// <summary>
    /// Passes CefSharp JavascriptMessageReceivedEventArgs to the native message event unchanged.
    /// </summary>
    public unsafe void OnEvent(object sender, CefSharp.JavascriptMessageReceivedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class CefWebControlEventBinding
{
    private unsafe CWPFCefWebControl* m_Element;
    private unsafe NativeCefEvent* m_Event;
    public unsafe CefWebControlEventBinding(CWPFCefWebControl* element, NativeCefEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, CefSharp.JavascriptMessageReceivedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class EmojiPickedEventBinding
{
    private unsafe NativeEmojiPickedEvent* m_Event;
    public unsafe EmojiPickedEventBinding(NativeEmojiPickedEvent* @event)
    {
        m_Event = @event;
    }

    /// <summary>
    /// Takes plain EventArgs, so OnEvent fits any EventHandler-shaped event of the emoji control.
    /// </summary>
    public unsafe void OnEvent(object sender, System.EventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class EmojiPickerEventBinding
{
    private unsafe CWPFEmojiPicker* m_Element;
    private unsafe NativeEmojiEvent* m_Event;
    public unsafe EmojiPickerEventBinding(CWPFEmojiPicker* element, NativeEmojiEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.EventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class CGButtonClickedEventBinding
{
    private unsafe NativeCGButtonClickedEvent* m_Event;
    public unsafe CGButtonClickedEventBinding(NativeCGButtonClickedEvent* @event)
    {
        m_Event = @event;
    }

    /// <summary>
    /// Forwards allebex.CGButtonClickedEventArgs to the native click event.
    /// </summary>
    public unsafe void OnEvent(object sender, allebex.CGButtonClickedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class ManipulationStartingEventBinding
{
    private unsafe NativeManipulationStartingEvent* m_Event;
    public unsafe ManipulationStartingEventBinding(NativeManipulationStartingEvent* @event)
    {
        m_Event = @event;
    }

    /// <summary>
    /// This is one of three bindings for a touch manipulation's start, delta and end; each passes
    /// its own WPF argument type to DispatchEvent.
    /// </summary>
    public unsafe void OnEvent(object sender, System.Windows.Input.ManipulationStartingEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class ManipulationDeltaEventBinding
{
    private unsafe NativeManipulationDeltaEvent* m_Event;
    public unsafe ManipulationDeltaEventBinding(NativeManipulationDeltaEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.ManipulationDeltaEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class ManipulationCompletedEventBinding
{
    private unsafe NativeManipulationCompletedEvent* m_Event;
    public unsafe ManipulationCompletedEventBinding(NativeManipulationCompletedEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.ManipulationCompletedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal partial class CWPFMatrixRowRefEnumerator : System.Collections.IEnumerator
{
    /// <summary>
    /// The row being walked; cells are read through its indexer, and a row without native storage
    /// yields no items.
    /// </summary>
    private readonly CWPFMatrixRowRef m_RowRef;
    private int m_Column;

    public CWPFMatrixRowRefEnumerator(CWPFMatrixRowRef rowref)
    {
        m_RowRef = rowref;
        // Enumeration starts before column 0, so the first MoveNext reaches it. Reset returns there.
        m_Column = -1;
    }

    /// <summary>
    /// Valid only after MoveNext has returned true; it reads the cell through the row's indexer.
    /// </summary>
    public virtual object Current => m_RowRef[m_Column];

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual unsafe bool MoveNext()
    {
        // With 3 columns, successive calls move m_Column to 0, 1 and 2 (true) and then to 3
        // (false); further calls keep counting up and keep returning false.
        m_Column = m_Column + 1;
        // The row's column count stands in the word before its strings (BuildRow); a row without
        // native storage has none.
        NativeAtl.NativeString* row = m_RowRef.m_Row;
        return row != null && m_Column < *((int*)row - 1);
    }

    public virtual void Reset()
    {
        m_Column = -1;
    }
}

namespace std
{
    /// <summary>
    /// Declared only as an opaque 40-byte native layout; managed code never reads its fields.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.CompilerServices.UnsafeValueType]
    internal struct NativeFormatter
    {
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe void Format(NativeFormatter* formatter)
        {
            // Passes the formatter's own address, reinterpreted as a StdTreeNode pointer, to
            // TidyTreeNodes.
            Module1.TidyTreeNodes((StdTreeNode*)formatter);
        }
    }
}

internal partial class LabelFormatterRef
{
    [System.Runtime.CompilerServices.SpecialName]
    public System.Func<double, string> op_Implicit()
    {
        // Returns a fresh Func bound to Run on this instance, so the delegate keeps this formatter
        // reachable.
        return new System.Func<double, string>(Run);
    }

    public string Run(double value)
    {
        // Formats with the culture that is current at call time, so 1234.5 reads "1234.5" under
        // en-US and "1234,5" under de-DE.
        return value.ToString(System.Globalization.CultureInfo.CurrentCulture);
    }
}

[System.Reflection.DefaultMember("Item")]
internal class CWPFNodeCacheRef : System.Collections.Generic.Dictionary<System.Windows.FrameworkElement, System.Collections.Generic.Dictionary<string, object>>
{
    public CWPFNodeCacheRef()
    {
    }
}

internal partial class CWorkflowCallbacksRef : allebex.Workflow.IWorkflowCallbacks
{
    /// <summary>
    /// A borrowed native callback table; PatWahl calls through it.
    /// </summary>
    protected unsafe SWPFWorkflowCallbacks* m_Callbacks;
    public unsafe CWorkflowCallbacksRef(SWPFWorkflowCallbacks* callbacks)
    {
        m_Callbacks = callbacks;
    }

    public unsafe int PatWahl()
    {
        // Returns the native callback's int unchanged.
        return m_Callbacks->PatWahl();
    }
}

internal class NativeDataGridEventBinding
{
    private unsafe NativeXceedSelectionChangedEvent* m_Event;
    public unsafe NativeDataGridEventBinding(NativeXceedSelectionChangedEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs args)
    {
        // Forwards Xceed grid selection changes to the native event.
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class DataGridEventBinding
{
    private unsafe CWPFCGLXceedDataGrid* m_Element;
    private unsafe NativeDataGridSelectionEvent* m_Event;
    public unsafe DataGridEventBinding(CWPFCGLXceedDataGrid* element, NativeDataGridSelectionEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class CancelableEditEventBinding
{
    private unsafe NativeCancelEditSource* m_Event;
    public unsafe CancelableEditEventBinding(NativeCancelEditSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs args)
    {
        // CancelRoutedEventArgs is passed by reference, so a Cancel set during DispatchEvent is
        // what the grid reads afterwards.
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class DataGridCancelableEditEventBinding
{
    private unsafe CWPFCGLXceedDataGrid* m_Element;
    private unsafe NativeDataGridCancelableEditEvent* m_Event;
    public unsafe DataGridCancelableEditEventBinding(CWPFCGLXceedDataGrid* element, NativeDataGridCancelableEditEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class DataGridEditRoutedEventBinding
{
    private unsafe CWPFCGLXceedDataGrid* m_Element;
    private unsafe NativeCellEditSource* m_Event;
    public unsafe DataGridEditRoutedEventBinding(CWPFCGLXceedDataGrid* element, NativeCellEditSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        // Takes plain RoutedEventArgs, so OnEvent matches any RoutedEventHandler-typed edit event
        // of the grid.
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class DataGridDataValidationEventBinding
{
    private unsafe CWPFCGLXceedDataGrid* m_Element;
    private unsafe NativeDataGridDataValidationEvent* m_Event;
    public unsafe DataGridDataValidationEventBinding(CWPFCGLXceedDataGrid* element, NativeDataGridDataValidationEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, allebex.CGDataValidationEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class InitializingInsertionRowEventBinding
{
    private unsafe NativeInitializingInsertionRowEvent* m_Event;
    public unsafe InitializingInsertionRowEventBinding(NativeInitializingInsertionRowEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.InitializingInsertionRowEventArgs args)
    {
        // Passes the insertion row's initializing arguments on, so values written into them during
        // DispatchEvent show up in the new row.
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class DataGridInitializingInsertionRowEventBinding
{
    private unsafe CWPFCGLXceedDataGrid* m_Element;
    private unsafe NativeDataGridInitializingInsertionRowEvent* m_Event;
    public unsafe DataGridInitializingInsertionRowEventBinding(CWPFCGLXceedDataGrid* element, NativeDataGridInitializingInsertionRowEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.InitializingInsertionRowEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class NewItemCommittedEventBinding
{
    private unsafe NativeNewItemCommittedEvent* m_Event;
    public unsafe NewItemCommittedEventBinding(NativeNewItemCommittedEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.DataGridItemEventArgs args)
    {
        // Forwards the committed item's DataGridItemEventArgs to the native event.
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class DataGridNewItemCommittedEventBinding
{
    private unsafe CWPFCGLXceedDataGrid* m_Element;
    private unsafe NativeDataGridNewItemCommittedEvent* m_Event;
    public unsafe DataGridNewItemCommittedEventBinding(CWPFCGLXceedDataGrid* element, NativeDataGridNewItemCommittedEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, Xceed.Wpf.DataGrid.DataGridItemEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class CWPFFilterEvent2Ref
{
    private unsafe NativeFilterEvent* m_Event;
    /// <summary>
    /// The native matrix whose rows the grid shows; Filter looks each item up in it.
    /// </summary>
    private unsafe CWPFMatrixBase* m_BindMatrix;
    public unsafe CWPFFilterEvent2Ref(NativeFilterEvent* @event, CWPFMatrixBase* bindmatrix)
    {
        m_Event = @event;
        m_BindMatrix = bindmatrix;
    }

    /// <summary>
    /// The grid's filter predicate. The sink reads the item's row in the bound matrix at offset 8
    /// and answers through the FilterEventArgs (SetFilterAccepted), whose constructor is internal.
    /// </summary>
    public unsafe bool Filter(object item)
    {
        // FilterEventArgs starts with Accepted set to true, so an item stays visible unless the
        // sink sets it to false.
        var args = (System.Windows.Data.FilterEventArgs)System.Activator.CreateInstance(typeof(System.Windows.Data.FilterEventArgs), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { item }, null);
        *(int*)((byte*)m_Event + 8) = Module1.FindMatrixRowIndex(m_BindMatrix, item);
        // The row index is written into the native event before the dispatch, so the sink sees
        // this item's row; writing it afterwards would leave the previous item's index in place.
        Module1.DispatchEvent(m_Event, args);
        return args.Accepted;
    }
}

internal class PreviewMouseDoubleClickEventBinding
{
    private unsafe MouseButtonEventSource* m_Event;
    public unsafe PreviewMouseDoubleClickEventBinding(MouseButtonEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.MouseButtonEventArgs args)
    {
        // Whatever the sink sets on the arguments, such as Handled, is seen by WPF routing after
        // this handler returns.
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class DataGridPreviewMouseDoubleClickEventBinding
{
    private unsafe CWPFCGLXceedDataGrid* m_Element;
    private unsafe NativeDataGridPreviewMouseDoubleClickEvent* m_Event;
    public unsafe DataGridPreviewMouseDoubleClickEventBinding(CWPFCGLXceedDataGrid* element, NativeDataGridPreviewMouseDoubleClickEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.MouseButtonEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class SelectedColorChangedEventBinding
{
    private unsafe NativeColorChangedSource* m_Event;
    public unsafe SelectedColorChangedEventBinding(NativeColorChangedSource* @event)
    {
        m_Event = @event;
    }

    /// <summary>
    /// The arguments carry Color? values, so a null old or new colour reaches native code as it is.
    /// </summary>
    public unsafe void OnEvent(object sender, System.Windows.RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class ColorPickerEventBinding
{
    private unsafe CWPFCGLXceedColorPicker* m_Element;
    private unsafe NativeColorChangedGridSource* m_Event;
    public unsafe ColorPickerEventBinding(CWPFCGLXceedColorPicker* element, NativeColorChangedGridSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}

internal class CheckComboBoxEventBinding
{
    /// <summary>
    /// Only stores the element and the native event; this class has no handler method.
    /// </summary>
    private unsafe CWPFCGLXceedCheckComboBox* m_Element;
    private unsafe NativeCheckComboBoxEvent* m_Event;
    public unsafe CheckComboBoxEventBinding(CWPFCGLXceedCheckComboBox* element, NativeCheckComboBoxEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }
}

[System.Runtime.InteropServices.ComVisible(false)]
public partial class CWPFMatrixRowRef : System.Dynamic.DynamicObject, System.ComponentModel.INotifyPropertyChanged, System.Collections.IEnumerable
{
    /// <summary>
    /// Backing delegate for PropertyChanged; add and remove lock this instance, and
    /// raise_PropertyChanged reads the delegate once into a local.
    /// </summary>
    private System.ComponentModel.PropertyChangedEventHandler m_PropertyChanged;
    /// <summary>
    /// Borrowed native row storage. It is null for a row built without storage, or after the grid
    /// cancels the row or the matrix clears it, and every member that touches native memory checks
    /// it first.
    /// </summary>
    internal unsafe NativeAtl.NativeString* m_Row;

    public unsafe CWPFMatrixRowRef(NativeAtl.NativeString* row)
    {
        m_Row = row;
    }

    /// <summary>
    /// A row built this way has no storage: reads return null, writes are ignored and enumeration
    /// is empty.
    /// </summary>
    public unsafe CWPFMatrixRowRef()
    {
        m_Row = null;
    }

    public unsafe string this[int col]
    {
        get
        {
            NativeAtl.NativeString* row = m_Row;
            if (row == null)
            {
                return null;
            }
            // Cell col lies col*4 bytes into the row, so column 3 is read at byte 12; its
            // characters are copied into a managed string that then goes through GetCachedString.
            string text = Module1.GetCachedString(new string(Module1.GetNativeStringChars((NativeAtl.NativeString2*)((byte*)row + col * 4))));
            // Keeps this row reachable until the native read has finished.
            System.GC.KeepAlive(this);
            return text;
        }
        set
        {
            // Every write, including dynamic ones, ends in SetCellValue, so each write raises
            // PropertyChanged.
            SetCellValue(col, value);
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public override unsafe bool TryGetMember(System.Dynamic.GetMemberBinder binder, out object result)
    {
        if (m_Row != null)
        {
            string text;
            // Dynamic member names are column numbers, so a member named "2" reads column 2; a
            // name that is not numeric makes Convert.ToInt32 throw FormatException.
            int col = System.Convert.ToInt32(binder.Name);
            text = this[col];
            // An empty cell is reported as null, so a binding sees no value rather than an empty
            // string.
            if (string.IsNullOrEmpty(text))
            {
                result = null;
            }
            else
            {
                result = text;
            }
        }
        else
        {
            result = null;
        }
        // Always returns true, so the dynamic binder never raises a missing-member error, even for
        // a row without storage.
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public override unsafe bool TrySetMember(System.Dynamic.SetMemberBinder binder, object value)
    {
        if (m_Row != null)
        {
            string text;
            int col = System.Convert.ToInt32(binder.Name);
            if (value == null)
            {
                text = null;
            }
            else
            {
                // A value that is not a string is stored as its ToString text, so 42 becomes "42".
                text = value.ToString();
            }
            this[col] = text;
        }
        // Returns true even when nothing was written, so writes to a row without storage are
        // silently dropped.
        return true;
    }

    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            m_PropertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(m_PropertyChanged, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            m_PropertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(m_PropertyChanged, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_PropertyChanged(object value0, System.ComponentModel.PropertyChangedEventArgs value1)
    {
        // Copying the delegate first means a handler removed on another thread between the check
        // and the call cannot turn the invoke into a call on null.
        System.ComponentModel.PropertyChangedEventHandler handler = m_PropertyChanged;
        if (handler != null)
        {
            handler.Invoke(value0, value1);
        }
    }

    public void NotifyPropertyChanged(int col)
    {
        // The property name is the column number as text, so column 3 is reported as "3". That is
        // the same name TryGetMember parses, so bindings to that member refresh.
        raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(System.Convert.ToString(col)));
    }

    public virtual System.Collections.IEnumerator GetEnumerator()
    {
        // Each call starts a fresh enumerator before the first column of this row.
        return new CWPFMatrixRowRefEnumerator(this);
    }

    /// <summary>
    /// Writes the cell's native string (a null value writes the empty string) and reports the
    /// change.
    /// </summary>
    public unsafe void SetCellValue(int col, string value)
    {
        if (m_Row != null)
        {
            // The text is converted to the ANSI code page in a temporary HGlobal buffer, which is
            // freed right after AssignNativeString, so AssignNativeString has to copy the bytes
            // rather than keep the pointer.
            System.IntPtr text = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
            Module1.AssignNativeString((NativeAtl.NativeString*)((byte*)m_Row + col * 4), (sbyte*)text);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(text);
            // Listeners are told only after the native cell holds the new text, so a listener that
            // reads the cell back sees the new value.
            NotifyPropertyChanged(col);
        }
    }
}

[System.Reflection.DefaultMember("Item")]
[System.Runtime.InteropServices.ComVisible(false)]
public partial class CWPFMatrixRef : System.Collections.ObjectModel.ObservableCollection<CWPFMatrixRowRef>
{
    /// <summary>
    /// The native matrix that owns the row storage; it is handed to BuildRow, RequestRows and
    /// ClearDetached, and OnCommittingNewItem appends rows at byte 4 of it.
    /// </summary>
    private unsafe CWPFMatrixBase* m_Owner;
    /// <summary>
    /// Column count fixed at construction; every new grid row is built with this many cells.
    /// </summary>
    private int m_Columns;
    /// <summary>
    /// When set, ClearItems empties only this collection and does not call ClearDetached on the
    /// owner.
    /// </summary>
    internal bool m_Detached;
    /// <summary>
    /// When set, OnCollectionChanged drops every change notification.
    /// </summary>
    internal bool m_Destructing;

    public unsafe CWPFMatrixRef(CWPFMatrixBase* owner, int columns)
    {
        m_Detached = false;
        m_Destructing = false;
        m_Owner = owner;
        m_Columns = columns;
    }

    public int Columns()
    {
        return m_Columns;
    }

    /// <summary>
    /// A new item is a row of m_Columns empty strings, which the grid fills before it is committed
    /// or cancelled.
    /// </summary>
    public unsafe void OnCreatingNewItem(object sender, Xceed.Wpf.DataGrid.DataGridCreatingNewItemEventArgs e)
    {
        // BuildRow is called with the column count, null and 0, so the row has native storage at
        // once and the grid can write cells before it commits.
        e.NewItem = new CWPFMatrixRowRef(Module1.BuildRow(m_Owner, m_Columns, null, 0));
        e.Handled = true;
    }

    /// <summary>
    /// The native owner loads rows up to index; they arrive through AddRow.
    /// </summary>
    public unsafe void RequestRows(int index)
    {
        Module1.RequestRows(m_Owner, index);
    }

    /// <summary>
    /// Appends the committed row to the owner's native rows (as AddRow does) and here, and reports
    /// it as the last item. With 5 items after Add, Index is 4 and NewCount is 5. Handled stops the
    /// grid from inserting the item itself.
    /// </summary>
    public unsafe void OnCommittingNewItem(object sender, Xceed.Wpf.DataGrid.DataGridCommittingNewItemEventArgs e)
    {
        CWPFMatrixRowRef row = e.Item as CWPFMatrixRowRef;
        NativeAtl.NativeString* nativeRow = row.m_Row;
        // PushBackPointer is given the address of the local that holds the row pointer, not the
        // row itself.
        Module1.PushBackPointer((byte*)m_Owner + 4, &nativeRow);
        Add(row);
        e.Index = Count - 1;
        e.NewCount = Count;
        e.Handled = true;
    }

    /// <summary>
    /// On cancel, the row's native storage is passed to DeleteRow and its pointer is then cleared. After
    /// that the row reads null and ignores dynamic writes.
    /// </summary>
    public unsafe void OnCancelingNewItem(object sender, Xceed.Wpf.DataGrid.DataGridItemHandledEventArgs e)
    {
        NativeAtl.NativeString* nativeRow;
        CWPFMatrixRowRef row = e.Item as CWPFMatrixRowRef;
        nativeRow = row.m_Row;
        // A row whose pointer is already null is not passed to DeleteRow.
        if (nativeRow != null)
        {
            Module1.DeleteRow(nativeRow, 3u);
        }
        row.m_Row = null;
        e.Handled = true;
        System.GC.KeepAlive(this);
    }

    protected override unsafe void ClearItems()
    {
        // Each row's pointer is cleared before the base empties the list, so rows still held
        // elsewhere, such as by the grid while it handles the Reset that base.ClearItems raises,
        // no longer reach native storage.
        System.Collections.Generic.IEnumerator<CWPFMatrixRowRef> enumerator = Items.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                enumerator.Current.m_Row = null;
            }
        }
        finally
        {
            if (enumerator != null)
            {
                enumerator.Dispose();
            }
        }
        base.ClearItems();
        // Runs only after every row has lost its pointer and the list is empty, so no row left in
        // the grid can reach storage that ClearDetached works on.
        if (!m_Detached)
        {
            Module1.ClearDetached(m_Owner);
        }
        System.GC.KeepAlive(this);
    }

    protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // While destructing, CollectionChanged is not raised at all; ObservableCollection still
        // raises its Count and Item[] PropertyChanged notifications, because those take a separate
        // path.
        if (!m_Destructing)
        {
            base.OnCollectionChanged(e);
        }
    }
}
