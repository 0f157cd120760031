/// <summary>
/// Keeps the keyboard focus sink for framework elements. The pointer is not owned and must outlive
/// this binder.
/// </summary>
internal class KeyboardFocusChangedEventBinder
{
    private unsafe KeyboardFocusEventSource* m_Event;

    public unsafe KeyboardFocusChangedEventBinder(KeyboardFocusEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Each numbered FrameworkElementEventBinder connects a native framework element to one event sink.
/// The pointers are not owned, and the native objects must stay alive while WPF can still raise
/// events.
/// </summary>
internal class FrameworkElementEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe KeyboardFocusElementSource* m_Event;

    public unsafe FrameworkElementEventBinder(CWPFFrameworkElement* element, KeyboardFocusElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Key event sink for a framework element.
/// </summary>
internal class FrameworkElementEventBinder2
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe KeyElementSource* m_Event;

    public unsafe FrameworkElementEventBinder2(CWPFFrameworkElement* element, KeyElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.KeyEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Mouse button event sink.
/// </summary>
internal class MouseButtonEventBinder
{
    private unsafe MouseButtonEventSource* m_Event;

    public unsafe MouseButtonEventBinder(MouseButtonEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.MouseButtonEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Mouse button events for a given framework element.
/// </summary>
internal class FrameworkElementEventBinder3
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe MouseButtonElementSource* m_Event;

    public unsafe FrameworkElementEventBinder3(CWPFFrameworkElement* element, MouseButtonElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.MouseButtonEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Mouse move event sink.
/// </summary>
internal class MouseMoveEventBinder
{
    private unsafe MouseMoveEventSource* m_Event;

    public unsafe MouseMoveEventBinder(MouseMoveEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.MouseEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Mouse move events for a given framework element.
/// </summary>
internal class FrameworkElementEventBinder4
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe MouseMoveElementSource* m_Event;

    public unsafe FrameworkElementEventBinder4(CWPFFrameworkElement* element, MouseMoveElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.MouseEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Drag-started event sink.
/// </summary>
internal class DragStartedEventBinder
{
    private unsafe DragStartedEventSource* m_Event;

    public unsafe DragStartedEventBinder(DragStartedEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, allebex.CGDragStartedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Drag-started events for a given framework element.
/// </summary>
internal class FrameworkElementEventBinder5
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe DragStartedElementSource* m_Event;

    public unsafe FrameworkElementEventBinder5(CWPFFrameworkElement* element, DragStartedElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, allebex.CGDragStartedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Drag and drop event sink.
/// </summary>
internal class DragEventBinder
{
    private unsafe DragEventSource* m_Event;

    public unsafe DragEventBinder(DragEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.DragEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Drag and drop events for a given framework element.
/// </summary>
internal class FrameworkElementEventBinder6
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe DragElementSource* m_Event;

    public unsafe FrameworkElementEventBinder6(CWPFFrameworkElement* element, DragElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.DragEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class SizeChangedEventBinder
{
    private unsafe NativeFrameworkEvent12* m_Event;

    public unsafe SizeChangedEventBinder(NativeFrameworkEvent12* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.SizeChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class FrameworkElementEventBinder7
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe NativeFrameworkEvent13* m_Event;

    public unsafe FrameworkElementEventBinder7(CWPFFrameworkElement* element, NativeFrameworkEvent13* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.SizeChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class ToolTipEventBinder
{
    private unsafe NativeFrameworkEvent14* m_Event;

    public unsafe ToolTipEventBinder(NativeFrameworkEvent14* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.ToolTipEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class FrameworkElementEventBinder8
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe NativeFrameworkEvent15* m_Event;

    public unsafe FrameworkElementEventBinder8(CWPFFrameworkElement* element, NativeFrameworkEvent15* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.ToolTipEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Context menu event sink.
/// </summary>
internal class ContextMenuEventBinder
{
    private unsafe NativeContextMenuEvent* m_Event;

    public unsafe ContextMenuEventBinder(NativeContextMenuEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.ContextMenuEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Context menu events for a given framework element.
/// </summary>
internal class FrameworkElementEventBinder9
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe NativeContextMenuSource* m_Event;

    public unsafe FrameworkElementEventBinder9(CWPFFrameworkElement* element, NativeContextMenuSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.ContextMenuEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class StylusSystemGestureEventBinder
{
    private unsafe NativeFrameworkEvent18* m_Event;

    public unsafe StylusSystemGestureEventBinder(NativeFrameworkEvent18* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.StylusSystemGestureEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class FrameworkElementEventBinder10
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe NativeFrameworkEvent19* m_Event;

    public unsafe FrameworkElementEventBinder10(CWPFFrameworkElement* element, NativeFrameworkEvent19* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.StylusSystemGestureEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native control wrapper to its control event sink.
/// </summary>
internal class ControlEventBinder
{
    private unsafe CWPFControl* m_Element;
    private unsafe NativeControlEvent* m_Event;

    public unsafe ControlEventBinder(CWPFControl* element, NativeControlEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.MouseButtonEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native selector to its selection sink.
/// </summary>
internal class SelectorEventBinder
{
    private unsafe CWPFSelector* m_Element;
    private unsafe NativeSelectionSource* m_Event;

    public unsafe SelectorEventBinder(CWPFSelector* element, NativeSelectionSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class RangeValueChangedEventBinder
{
    private unsafe NativeEvent20* m_Event;

    public unsafe RangeValueChangedEventBinder(NativeEvent20* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native range control to its value-change sink.
/// </summary>
internal class RangeBaseEventBinder
{
    private unsafe CWPFRangeBase* m_Element;
    private unsafe NativeRangeBaseEvent* m_Event;

    public unsafe RangeBaseEventBinder(CWPFRangeBase* element, NativeRangeBaseEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native button base to its click sink.
/// </summary>
internal class ButtonBaseEventBinder
{
    private unsafe CWPFButtonBase* m_Element;
    private unsafe NativeButtonBaseEvent* m_Event;

    public unsafe ButtonBaseEventBinder(CWPFButtonBase* element, NativeButtonBaseEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native menu base to its event sink.
/// </summary>
internal class MenuBaseEventBinder
{
    private unsafe CWPFMenuBase* m_Element;
    private unsafe NativeMenuBaseEvent* m_Event;

    public unsafe MenuBaseEventBinder(CWPFMenuBase* element, NativeMenuBaseEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native text box to its change sink.
/// </summary>
internal class TextBoxEventBinder4
{
    private unsafe CWPFTextBox* m_Element;
    private unsafe NativeChangeHandler* m_Event;

    public unsafe TextBoxEventBinder4(CWPFTextBox* element, NativeChangeHandler* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.TextChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native text box to its key sink.
/// </summary>
internal class TextBoxEventBinder5
{
    private unsafe CWPFTextBox* m_Element;
    private unsafe NativeKeyHandler* m_Event;

    public unsafe TextBoxEventBinder5(CWPFTextBox* element, NativeKeyHandler* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.KeyEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native rich text box to its change sink.
/// </summary>
internal class RichTextBoxEventBinder
{
    private unsafe CWPFRichTextBox* m_Element;
    private unsafe NativeRichChangeHandler* m_Event;

    public unsafe RichTextBoxEventBinder(CWPFRichTextBox* element, NativeRichChangeHandler* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.TextChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native expander to its expand and collapse sink.
/// </summary>
internal class ExpanderEventBinder
{
    private unsafe CWPFExpander* m_Element;
    private unsafe NativeExpanderEvent* m_Event;

    public unsafe ExpanderEventBinder(CWPFExpander* element, NativeExpanderEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native menu item to its click callback.
/// </summary>
internal class MenuItemEventBinder
{
    private unsafe CWPFMenuItem* m_Element;
    private unsafe NativeClickCallback* m_Event;

    public unsafe MenuItemEventBinder(CWPFMenuItem* element, NativeClickCallback* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Windows Forms host for an ActiveX control, created from its class id. It exposes the control's
/// IDispatch to native code as a raw pointer.
/// </summary>
internal class CWPFAxHostRef : System.Windows.Forms.AxHost
{
    public unsafe IDispatch* m_Ocx;

    public unsafe CWPFAxHostRef(System.String clsid) : base(clsid)
    {
        m_Ocx = null;
    }

    /// <summary>
    /// Releases the control's IDispatch and clears the pointer so native code no longer sees it
    /// after disposal.
    /// </summary>
    private unsafe void ReleaseOcx()
    {
        if (m_Ocx != null)
        {
            System.Runtime.InteropServices.Marshal.Release(new System.IntPtr(m_Ocx));
        }
        m_Ocx = null;
    }

    /// <summary>
    /// Called by AxHost once the control exists. GetIDispatchForObject returns an AddRef'd pointer,
    /// which is kept in m_Ocx.
    /// </summary>
    protected override unsafe void AttachInterfaces()
    {
        System.IntPtr dispatch = System.Runtime.InteropServices.Marshal.GetIDispatchForObject(GetOcx());

        ReleaseOcx();
        m_Ocx = (IDispatch*)dispatch.ToPointer();
    }

    /// <summary>
    /// Dispose releases the pointer before base disposal tears down the control, and the finally
    /// block makes sure base disposal always runs. The finalizer does not release it: the control
    /// belongs to the UI thread's apartment, not to the finalizer thread.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                ReleaseOcx();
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
