/// <summary>
/// Adapts WPF events to native event sinks. Each binder is built with a native sink pointer, and
/// most also receive the native element it belongs to. Each OnEvent has the signature of a WPF
/// handler delegate, so it can be subscribed directly, and it hands the args to
/// Module1.DispatchEvent together with the sink. CWPFAxHostRef instead hosts an ActiveX control
/// through Windows Forms AxHost and keeps a counted IDispatch pointer to it for native code.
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
/// Each FrameworkElement...EventBinder connects a native framework element to one event sink.
/// The pointers are not owned, and the native objects must stay alive while WPF can still raise
/// events.
/// </summary>
internal class FrameworkElementKeyboardFocusChangedEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe KeyboardFocusElementSource* m_Event;

    public unsafe FrameworkElementKeyboardFocusChangedEventBinder(CWPFFrameworkElement* element, KeyboardFocusElementSource* @event)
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
/// Pairs a native element with a sink for key events. OnEvent fits KeyEventHandler, which KeyDown,
/// KeyUp and their Preview forms use.
/// </summary>
internal class FrameworkElementKeyEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe KeyElementSource* m_Event;

    public unsafe FrameworkElementKeyEventBinder(CWPFFrameworkElement* element, KeyElementSource* @event)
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
/// Sink-only binder for mouse buttons. OnEvent fits MouseButtonEventHandler, which MouseDown,
/// MouseUp and the left and right button variants share.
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
/// Element-and-sink form of the mouse button binder. Forwarding is the same, and only the sink
/// pointer decides where the args go.
/// </summary>
internal class FrameworkElementMouseButtonEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe MouseButtonElementSource* m_Event;

    public unsafe FrameworkElementMouseButtonEventBinder(CWPFFrameworkElement* element, MouseButtonElementSource* @event)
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
/// OnEvent fits MouseEventHandler, which covers MouseMove as well as MouseEnter and MouseLeave.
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
internal class FrameworkElementMouseMoveEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe MouseMoveElementSource* m_Event;

    public unsafe FrameworkElementMouseMoveEventBinder(CWPFFrameworkElement* element, MouseMoveElementSource* @event)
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
/// OnEvent takes allebex.CGDragStartedEventArgs, so it can be attached only to events that raise
/// that library type.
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
internal class FrameworkElementDragStartedEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe DragStartedElementSource* m_Event;

    public unsafe FrameworkElementDragStartedEventBinder(CWPFFrameworkElement* element, DragStartedElementSource* @event)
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
/// OnEvent fits DragEventHandler, which DragEnter, DragOver, DragLeave and Drop use, along with
/// their Preview forms.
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
internal class FrameworkElementDragEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe DragElementSource* m_Event;

    public unsafe FrameworkElementDragEventBinder(CWPFFrameworkElement* element, DragElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.DragEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// SizeChangedEventArgs carries the previous and new size and which of width and height changed.
/// </summary>
internal class SizeChangedEventBinder
{
    private unsafe SizeChangedEventSource* m_Event;

    public unsafe SizeChangedEventBinder(SizeChangedEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.SizeChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class FrameworkElementSizeChangedEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe SizeChangedElementSource* m_Event;

    public unsafe FrameworkElementSizeChangedEventBinder(CWPFFrameworkElement* element, SizeChangedElementSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.SizeChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// OnEvent fits ToolTipEventHandler, which ToolTipOpening and ToolTipClosing use.
/// </summary>
internal class ToolTipEventBinder
{
    private unsafe ToolTipEventSource* m_Event;

    public unsafe ToolTipEventBinder(ToolTipEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.ToolTipEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class FrameworkElementToolTipEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe ToolTipElementSource* m_Event;

    public unsafe FrameworkElementToolTipEventBinder(CWPFFrameworkElement* element, ToolTipElementSource* @event)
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
/// OnEvent fits ContextMenuEventHandler, which ContextMenuOpening and ContextMenuClosing use.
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
internal class FrameworkElementContextMenuEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe NativeContextMenuSource* m_Event;

    public unsafe FrameworkElementContextMenuEventBinder(CWPFFrameworkElement* element, NativeContextMenuSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.ContextMenuEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// OnEvent fits StylusSystemGestureEventHandler, which is raised for system gestures such as a tap
/// or a flick.
/// </summary>
internal class StylusSystemGestureEventBinder
{
    private unsafe StylusSystemGestureEventSource* m_Event;

    public unsafe StylusSystemGestureEventBinder(StylusSystemGestureEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.StylusSystemGestureEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class FrameworkElementStylusSystemGestureEventBinder
{
    private unsafe CWPFFrameworkElement* m_Element;
    private unsafe StylusSystemGestureElementSource* m_Event;

    public unsafe FrameworkElementStylusSystemGestureEventBinder(CWPFFrameworkElement* element, StylusSystemGestureElementSource* @event)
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
/// Although it holds a general control, OnEvent takes MouseButtonEventArgs, so it fits mouse button
/// events such as Control.MouseDoubleClick.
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
/// OnEvent fits SelectionChangedEventHandler, and the args carry AddedItems and RemovedItems.
/// Dispatch happens immediately, not through the dispatcher.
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
/// <summary>
/// RoutedPropertyChangedEventArgs&lt;double&gt; carries OldValue and NewValue, as
/// RangeBase.ValueChanged raises them for sliders and scroll bars.
/// </summary>
internal class RangeValueChangedEventBinder
{
    private unsafe NativeRangeValueChangedEvent* m_Event;

    public unsafe RangeValueChangedEventBinder(NativeRangeValueChangedEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Element-and-sink form of the range value binder, with the same double-valued args.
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
/// OnEvent fits RoutedEventHandler, which ButtonBase.Click uses.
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
/// A plain RoutedEventHandler binder. Which menu event it serves depends only on where it is
/// subscribed.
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
/// TextChangedEventArgs includes the Changes collection that describes each inserted or removed
/// span.
/// </summary>
internal class TextBoxTextChangedEventBinder
{
    private unsafe CWPFTextBox* m_Element;
    private unsafe NativeChangeHandler* m_Event;

    public unsafe TextBoxTextChangedEventBinder(CWPFTextBox* element, NativeChangeHandler* @event)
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
/// Key events for a text box, forwarded with the text box's own key sink.
/// </summary>
internal class TextBoxKeyEventBinder
{
    private unsafe CWPFTextBox* m_Element;
    private unsafe NativeKeyHandler* m_Event;

    public unsafe TextBoxKeyEventBinder(CWPFTextBox* element, NativeKeyHandler* @event)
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
/// RichTextBox raises the same TextChangedEventArgs as TextBox, so the handler signature matches
/// the text box binder.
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
/// Expander.Expanded and Collapsed are RoutedEventHandler events, which this signature fits.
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
/// MenuItem.Click is a RoutedEventHandler event, which this signature fits.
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
/// The CLSID string goes to AxHost, which creates the ActiveX control. m_Ocx stays null until
/// AttachInterfaces runs.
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
            // Marshal.Release drops the reference that AttachInterfaces took.
            System.Runtime.InteropServices.Marshal.Release(new System.IntPtr(m_Ocx));
        }
        m_Ocx = null;
    }

    protected override unsafe void AttachInterfaces()
    {
        // GetIDispatchForObject returns a pointer that already holds a reference for the caller,
        // so m_Ocx owns that reference until ReleaseOcx.
        System.IntPtr dispatch = System.Runtime.InteropServices.Marshal.GetIDispatchForObject(GetOcx());

        // The new pointer is fetched before the old one is released, so a repeated attach replaces
        // the previous reference instead of keeping both.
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
