/*
 * Connects native control objects to WPF elements. Each method takes a pointer to a native
 * control, reads the managed element stored at a fixed byte offset inside it through ElementRef
 * and netFrameworkElement_get, and then sets a property, calls a method or subscribes an event on
 * that element. Event methods come in three forms: one binds a native event source to the element,
 * one builds a binder that also gets the native control, and one finds a named element under a
 * dialog's root. RegisterEventHandler records native events and routed handlers on a handler list.
 * DisposeContentElement later disposes the element, clears its slot and passes the element to
 * ReleaseEventHandlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using allebex;

internal partial class Module1
{
    /// <summary>
    /// Each helper below adds one of these byte offsets to a native pointer, so each must match the
    /// layout of the native object it is applied to.
    /// </summary>
    private const int ElementRefOffset = 28;
    private const int ContentFlagsOffset = 36;
    private const int ChildCollectionOffset = 44;
    private const int MatrixOffset = 56;
    private const int RootHostOffset = 144;
    private const int DialogEventHandlerOffset = 152;
    /// <summary>
    /// Passed to user32 ShowWindow as nCmdShow, where 0 hides the window without destroying it.
    /// </summary>
    private const int SwHide = 0;

    /// <summary>
    /// Returns the address of the managed-element reference slot inside a native control, not the
    /// element itself. netFrameworkElement_get and _set take this address.
    /// </summary>
    private static unsafe NativeControlRef* ElementRef(void* native)
    {
        return (NativeControlRef*)((byte*)native + ElementRefOffset);
    }

    /// <summary>
    /// Every *ToDialog method registers its native event on this list, embedded in the dialog,
    /// rather than on the named element.
    /// </summary>
    private static unsafe CWPFEventHandler* DialogEventHandler(CWPFDialog* dialog)
    {
        return (CWPFEventHandler*)((byte*)dialog + DialogEventHandlerOffset);
    }

    /// <summary>
    /// ClearItems, ResetItems and ClearPanelChildren pass this address to ClearChildCollection.
    /// </summary>
    private static unsafe std.NativeChildCollection* ChildCollection(void* native)
    {
        return (std.NativeChildCollection*)((byte*)native + ChildCollectionOffset);
    }

    /// <summary>
    /// Copies the native characters into a new managed string and returns whatever GetCachedString
    /// gives back for it. Every name, key and text argument in this file passes through here.
    /// </summary>
    private static unsafe string ToManagedString(NativeAtl.NativeString* value)
    {
        return GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
    }

    /// <summary>
    /// In the FromSource form the binder gets the native element pointer as well as the event.
    /// RegisterEventHandler gets no routed event, so only the native event goes on the handler
    /// list. The DragLeave subscription itself is not recorded, and ReleaseEventHandlers does not
    /// remove it.
    /// </summary>
    internal static unsafe void AttachDragLeaveFromSource(CWPFFrameworkElement* element, DragElementSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        DragEventHandler handler = new FrameworkElementDragEventBinder(element, @event).OnEvent;
        target.DragLeave += handler;
    }

    /// <summary>
    /// Registers on the dialog's handler list and then looks the target up by name under the
    /// dialog's root. The result must be a UIElement: another type makes the cast throw, and a null
    /// result throws at the subscription.
    /// </summary>
    internal static unsafe void AttachDragLeaveToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, DragEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        object target = FindNodeByName((CWPFWndBase*)dialog, name);
        DragEventHandler handler = new DragEventBinder(@event).OnEvent;
        ((UIElement)target).DragLeave += handler;
    }

    /// <summary>
    /// Has the same shape as each element-level attach here: record the native event, fetch the
    /// element from its slot, subscribe the binder's OnEvent. The slot must already hold an
    /// element, or the subscription throws.
    /// </summary>
    internal static unsafe void AttachDropEvent(CWPFFrameworkElement* element, DragEventSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        DragEventHandler handler = new DragEventBinder(@event).OnEvent;
        target.Drop += handler;
    }

    /// <summary>
    /// Drop counterpart of AttachDragLeaveFromSource; the binder receives the native element
    /// pointer too.
    /// </summary>
    internal static unsafe void AttachDropFromSource(CWPFFrameworkElement* element, DragElementSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        DragEventHandler handler = new FrameworkElementDragEventBinder(element, @event).OnEvent;
        target.Drop += handler;
    }

    internal static unsafe void AttachDropToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, DragEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        object target = FindNodeByName((CWPFWndBase*)dialog, name);
        DragEventHandler handler = new DragEventBinder(@event).OnEvent;
        ((UIElement)target).Drop += handler;
    }

    /// <summary>
    /// SizeChanged is raised after layout, when ActualWidth or ActualHeight changes, not at the
    /// moment Width or Height is set.
    /// </summary>
    internal static unsafe void AttachSizeChangedEvent(CWPFFrameworkElement* element, SizeChangedEventSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        SizeChangedEventHandler handler = new SizeChangedEventBinder(@event).OnEvent;
        target.SizeChanged += handler;
    }

    internal static unsafe void AttachSizeChangedFromSource(CWPFFrameworkElement* element, SizeChangedElementSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        SizeChangedEventHandler handler = new FrameworkElementSizeChangedEventBinder(element, @event).OnEvent;
        target.SizeChanged += handler;
    }

    /// <summary>
    /// Casts to FrameworkElement, not UIElement as the drag variants do, because SizeChanged is
    /// declared on FrameworkElement.
    /// </summary>
    internal static unsafe void AttachSizeChangedToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, SizeChangedEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        object target = FindNodeByName((CWPFWndBase*)dialog, name);
        SizeChangedEventHandler handler = new SizeChangedEventBinder(@event).OnEvent;
        ((FrameworkElement)target).SizeChanged += handler;
    }

    /// <summary>
    /// WPF raises ToolTipOpening before the tooltip appears; marking the event handled keeps the
    /// tooltip from opening.
    /// </summary>
    internal static unsafe void AttachToolTipOpeningEvent(CWPFFrameworkElement* element, ToolTipEventSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        ToolTipEventHandler handler = new ToolTipEventBinder(@event).OnEvent;
        target.ToolTipOpening += handler;
    }

    internal static unsafe void AttachToolTipOpeningFromSource(CWPFFrameworkElement* element, ToolTipElementSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        ToolTipEventHandler handler = new FrameworkElementToolTipEventBinder(element, @event).OnEvent;
        target.ToolTipOpening += handler;
    }

    internal static unsafe void AttachToolTipOpeningToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, ToolTipEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        object target = FindNodeByName((CWPFWndBase*)dialog, name);
        ToolTipEventHandler handler = new ToolTipEventBinder(@event).OnEvent;
        ((FrameworkElement)target).ToolTipOpening += handler;
    }

    /// <summary>
    /// Closing counterpart of AttachToolTipOpeningEvent, with the same binder type and
    /// registration.
    /// </summary>
    internal static unsafe void AttachToolTipClosingEvent(CWPFFrameworkElement* element, ToolTipEventSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        ToolTipEventHandler handler = new ToolTipEventBinder(@event).OnEvent;
        target.ToolTipClosing += handler;
    }

    internal static unsafe void AttachToolTipClosingFromSource(CWPFFrameworkElement* element, ToolTipElementSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        ToolTipEventHandler handler = new FrameworkElementToolTipEventBinder(element, @event).OnEvent;
        target.ToolTipClosing += handler;
    }

    internal static unsafe void AttachToolTipClosingToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, ToolTipEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        object target = FindNodeByName((CWPFWndBase*)dialog, name);
        ToolTipEventHandler handler = new ToolTipEventBinder(@event).OnEvent;
        ((FrameworkElement)target).ToolTipClosing += handler;
    }

    /// <summary>
    /// ContextMenuOpening is raised before the element's context menu is shown.
    /// </summary>
    internal static unsafe void AttachContextMenuOpeningEvent(CWPFFrameworkElement* element, NativeContextMenuEvent* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        ContextMenuEventHandler handler = new ContextMenuEventBinder(@event).OnEvent;
        target.ContextMenuOpening += handler;
    }

    internal static unsafe void AttachContextMenuOpeningFromSource(CWPFFrameworkElement* element, NativeContextMenuSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        ContextMenuEventHandler handler = new FrameworkElementContextMenuEventBinder(element, @event).OnEvent;
        target.ContextMenuOpening += handler;
    }

    internal static unsafe void AttachContextMenuOpeningToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeContextMenuEvent* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        object target = FindNodeByName((CWPFWndBase*)dialog, name);
        ContextMenuEventHandler handler = new ContextMenuEventBinder(@event).OnEvent;
        ((FrameworkElement)target).ContextMenuOpening += handler;
    }

    /// <summary>
    /// StylusSystemGesture is a UIElement event, so any element fetched from the slot can carry it.
    /// </summary>
    internal static unsafe void AttachStylusGestureEvent(CWPFFrameworkElement* element, StylusSystemGestureEventSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        StylusSystemGestureEventHandler handler = new StylusSystemGestureEventBinder(@event).OnEvent;
        target.StylusSystemGesture += handler;
    }

    internal static unsafe void AttachStylusGestureFromSource(CWPFFrameworkElement* element, StylusSystemGestureElementSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)element, @event, null, null);
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        StylusSystemGestureEventHandler handler = new FrameworkElementStylusSystemGestureEventBinder(element, @event).OnEvent;
        target.StylusSystemGesture += handler;
    }

    /// <summary>
    /// A cast to UIElement is enough here because StylusSystemGesture is declared on UIElement.
    /// </summary>
    internal static unsafe void AttachStylusGestureToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, StylusSystemGestureEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        object target = FindNodeByName((CWPFWndBase*)dialog, name);
        StylusSystemGestureEventHandler handler = new StylusSystemGestureEventBinder(@event).OnEvent;
        ((UIElement)target).StylusSystemGesture += handler;
    }

    /// <summary>
    /// Reads the rect as four doubles: left, top, right and bottom. For example, (10, 20, 110, 70)
    /// gives Canvas.Left 10, Canvas.Top 20, Width 100 and Height 50. Right below left or bottom
    /// below top gives a negative size, which WPF rejects with an exception.
    /// </summary>
    internal static unsafe void ArrangeElementInCanvas(CWPFFrameworkElement* element, CWPFRect* rect)
    {
        NativeControlRef* elementRef = ElementRef(element);
        double* bounds = (double*)rect;
        Canvas.SetLeft(netFrameworkElement_get(elementRef), bounds[0]);
        Canvas.SetTop(netFrameworkElement_get(elementRef), bounds[1]);
        netFrameworkElement_get(elementRef).Width = bounds[2] - bounds[0];
        netFrameworkElement_get(elementRef).Height = bounds[3] - bounds[1];
    }

    /// <summary>
    /// Only a ToolTip object has a window of its own; a string or other value set as ToolTip is
    /// skipped. PresentationSource.FromVisual returns null while the tooltip is not shown, so
    /// nothing happens then. Only the native window is hidden; the ToolTip's IsOpen state is left
    /// unchanged.
    /// </summary>
    internal static unsafe void HideToolTipWindow(CWPFFrameworkElement* element)
    {
        ToolTip toolTip = netFrameworkElement_get(ElementRef(element)).ToolTip as ToolTip;
        if (toolTip != null)
        {
            HwndSource source = PresentationSource.FromVisual(toolTip) as HwndSource;
            if (source != null)
            {
                IntPtr handle = source.Handle;
                ShowWindow((WindowHandle*)handle.ToPointer(), SwHide);
            }
        }
    }

    /// <summary>
    /// Returns false when no resource with this key is found up the element's resource chain, or
    /// when the resource found is not a Storyboard.
    /// </summary>
    internal static unsafe bool BeginNamedStoryboard(CWPFFrameworkElement* element, NativeAtl.NativeString* key)
    {
        NativeControlRef* elementRef = ElementRef(element);
        FrameworkElement owner = netFrameworkElement_get(elementRef);
        string resourceKey = ToManagedString(key);
        Storyboard storyboard = owner.TryFindResource(resourceKey) as Storyboard;
        if (storyboard != null)
        {
            // Passing true makes the storyboard controllable. StopNamedStoryboard needs this,
            // because Stop has no effect on a storyboard begun without it.
            storyboard.Begin(netFrameworkElement_get(elementRef), true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks up the storyboard the same way as BeginNamedStoryboard and stops the instance begun on
    /// this element. It returns true whenever the resource is found, even if that storyboard was
    /// never begun.
    /// </summary>
    internal static unsafe bool StopNamedStoryboard(CWPFFrameworkElement* element, NativeAtl.NativeString* key)
    {
        NativeControlRef* elementRef = ElementRef(element);
        FrameworkElement owner = netFrameworkElement_get(elementRef);
        string resourceKey = ToManagedString(key);
        Storyboard storyboard = owner.TryFindResource(resourceKey) as Storyboard;
        if (storyboard != null)
        {
            storyboard.Stop(netFrameworkElement_get(elementRef));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Assigns a local null, which also overrides any ContextMenu a style would supply.
    /// </summary>
    internal static unsafe void ClearContextMenu(CWPFFrameworkElement* element)
    {
        netFrameworkElement_get(ElementRef(element)).ContextMenu = null;
    }

    /// <summary>
    /// Tag must be null or already a Dictionary&lt;string, string&gt;: any other value makes the as
    /// cast yield null, and Add then throws. A key that is already present makes Add throw
    /// ArgumentException, so each key can be added only once per element.
    /// </summary>
    internal static unsafe void AddTagDictionaryEntry(CWPFFrameworkElement* element, NativeAtl.NativeString* key, NativeAtl.NativeString* value)
    {
        FrameworkElement target = netFrameworkElement_get(ElementRef(element));
        if (target.Tag == null)
        {
            target.Tag = new Dictionary<string, string>();
        }
        Dictionary<string, string> entries = target.Tag as Dictionary<string, string>;
        string entryValue = ToManagedString(value);
        string entryKey = ToManagedString(key);
        entries.Add(entryKey, entryValue);
    }

    /// <summary>
    /// The element is read into content before the slot is cleared, so ReleaseEventHandlers can
    /// still remove routed handlers from it. If the slot is already null, content is null and
    /// ReleaseEventHandlers only drops the handler list.
    /// </summary>
    internal static unsafe void DisposeContentElement(CWPFFrameworkElement* element)
    {
        NativeControlRef* elementRef = ElementRef(element);
        FrameworkElement content = netFrameworkElement_get(elementRef);
        // Disposes only elements that implement IDisposable, then clears the slot so later
        // netFrameworkElement_get calls on this native object return null.
        if (netFrameworkElement_get(elementRef) != null)
        {
            IDisposable disposable = netFrameworkElement_get(elementRef) as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            netFrameworkElement_set(elementRef, null);
        }
        ReleaseEventHandlers((CWPFEventHandler*)element, content);
    }

    internal static unsafe bool IsEventUnhandled(CWPFFrameworkElement* element, CWPFWndBase* wnd)
    {
        return false;
    }

    /// <summary>
    /// Finds the root element through the host object embedded in the window at RootHostOffset,
    /// then hands the name to CGHelper.FindNode. The result is returned as object, and each caller
    /// casts it to the type its event needs.
    /// </summary>
    internal static unsafe object FindNodeByName(CWPFWndBase* wnd, NativeAtl.NativeString* name)
    {
        FrameworkElement root = GetWindowRefFromHandle((ComponentRootHost*)((byte*)wnd + RootHostOffset)).GetRoot();
        string nodeName = ToManagedString(name);
        return CGHelper.FindNode(root, nodeName);
    }

    /// <summary>
    /// Each SetControl* method casts the element with as Control. An element of another type gives
    /// null, and the assignment then throws NullReferenceException.
    /// </summary>
    internal static unsafe void SetControlFontStyle(CWPFControl* control, CGFontStyle.FontStyleKind value)
    {
        FontStyle style = GetFontStyle(value);
        (netFrameworkElement_get(ElementRef(control)) as Control).FontStyle = style;
    }

    /// <summary>
    /// FromOpenTypeWeight accepts 1 to 999 and throws ArgumentOutOfRangeException outside that
    /// range. For example, 400 gives Normal and 700 gives Bold.
    /// </summary>
    internal static unsafe void SetControlFontWeight(CWPFControl* control, int value)
    {
        FontWeight weight = FontWeight.FromOpenTypeWeight(value);
        (netFrameworkElement_get(ElementRef(control)) as Control).FontWeight = weight;
    }

    /// <summary>
    /// Both keys must resolve to FontFamily resources, or the cast throws. A missing key gives null
    /// from TryFindResource.
    /// </summary>
    internal static unsafe void SetControlMonospaceFont(CWPFControl* control, bool value)
    {
        Control target = netFrameworkElement_get(ElementRef(control)) as Control;
        string resourceKey;
        if (value)
        {
            resourceKey = "CGFontFamilyMonospace";
        }
        else
        {
            resourceKey = "CGFontFamily";
        }
        target.FontFamily = (FontFamily)target.TryFindResource(resourceKey);
    }

    /// <summary>
    /// The native color kind is cast to allebex.CGColor, and CGHelper.GetCGColor supplies the brush
    /// for it.
    /// </summary>
    internal static unsafe void SetControlForeground(CWPFControl* control, CGColor.ColorKind value)
    {
        Control target = netFrameworkElement_get(ElementRef(control)) as Control;
        Brush brush = CGHelper.GetCGColor((allebex.CGColor)value);
        target.Foreground = brush;
    }

    internal static unsafe void SetControlBackground(CWPFControl* control, CGColor.ColorKind value)
    {
        Control target = netFrameworkElement_get(ElementRef(control)) as Control;
        Brush brush = CGHelper.GetCGColor((allebex.CGColor)value);
        target.Background = brush;
    }

    /// <summary>
    /// Applies one value to all four sides; for example, 4 gives a padding of 4, 4, 4, 4.
    /// </summary>
    internal static unsafe void SetControlUniformPadding(CWPFControl* control, double value)
    {
        Control target = netFrameworkElement_get(ElementRef(control)) as Control;
        Thickness padding = new Thickness(value);
        target.Padding = padding;
    }

    /// <summary>
    /// Uses the same four doubles as ArrangeElementInCanvas, but here they are the left, top, right
    /// and bottom thicknesses, not coordinates. For example, (2, 4, 2, 4) pads 2 on each side and 4
    /// above and below.
    /// </summary>
    internal static unsafe void SetControlPadding(CWPFControl* control, CWPFRect* value)
    {
        Control target = netFrameworkElement_get(ElementRef(control)) as Control;
        double* bounds = (double*)value;
        Thickness padding = new Thickness(bounds[0], bounds[1], bounds[2], bounds[3]);
        target.Padding = padding;
    }

    /// <summary>
    /// A direct enum cast, so the native values must match WPF's HorizontalAlignment numbering:
    /// Left 0, Center 1, Right 2, Stretch 3.
    /// </summary>
    internal static unsafe void SetControlHorizontalAlignment(CWPFControl* control, CGHorizontalAlignment.AlignmentKind value)
    {
        (netFrameworkElement_get(ElementRef(control)) as Control).HorizontalContentAlignment = (HorizontalAlignment)value;
    }

    /// <summary>
    /// Direct cast as well, matching VerticalAlignment numbering: Top 0, Center 1, Bottom 2,
    /// Stretch 3.
    /// </summary>
    internal static unsafe void SetControlVerticalAlignment(CWPFControl* control, CGVerticalAlignment.Kind value)
    {
        (netFrameworkElement_get(ElementRef(control)) as Control).VerticalContentAlignment = (VerticalAlignment)value;
    }

    internal static unsafe void SetControlEmWidth(CWPFControl* control, int value)
    {
        CGHelper.SetEmWidth(netFrameworkElement_get(ElementRef(control)), value);
    }

    /// <summary>
    /// MouseDoubleClick is declared on Control, which is why the element is cast to Control.
    /// </summary>
    internal static unsafe void AttachMouseDoubleClickEvent(CWPFControl* control, MouseButtonEventSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)control, @event, null, null);
        Control target = netFrameworkElement_get(ElementRef(control)) as Control;
        MouseButtonEventHandler handler = new MouseButtonEventBinder(@event).OnEvent;
        target.MouseDoubleClick += handler;
    }

    /// <summary>
    /// The FromSource binder here is ControlEventBinder, which gets the native control pointer
    /// along with the event.
    /// </summary>
    internal static unsafe void AttachMouseDoubleClickFromSource(CWPFControl* control, NativeControlEvent* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)control, @event, null, null);
        Control target = netFrameworkElement_get(ElementRef(control)) as Control;
        MouseButtonEventHandler handler = new ControlEventBinder(control, @event).OnEvent;
        target.MouseDoubleClick += handler;
    }

    /// <summary>
    /// Uses as Control, so a name that is missing or names a non-Control element throws at the
    /// subscription.
    /// </summary>
    internal static unsafe void AttachMouseDoubleClickToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, MouseButtonEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        Control target = FindNodeByName((CWPFWndBase*)dialog, name) as Control;
        MouseButtonEventHandler handler = new MouseButtonEventBinder(@event).OnEvent;
        target.MouseDoubleClick += handler;
    }

    /// <summary>
    /// Reads a 32-bit value at ContentFlagsOffset in the content control and passes it to
    /// AttachToDialog as a window pointer. The content is set only when AttachToDialog returns
    /// true; otherwise the control keeps its current content.
    /// </summary>
    internal static unsafe void SetContentElementIfVisible(CWPFContentControl* control, CWPFFrameworkElement* element)
    {
        if (AttachToDialog(element, (CWPFWndBase*)*(int*)((byte*)control + ContentFlagsOffset)))
        {
            ContentControl target = netFrameworkElement_get(ElementRef(control)) as ContentControl;
            FrameworkElement content = netFrameworkElement_get(ElementRef(element));
            target.Content = content;
        }
    }

    /// <summary>
    /// Replaces any content set earlier, including an element placed by SetContentElementIfVisible.
    /// </summary>
    internal static unsafe void SetContentText(CWPFContentControl* control, NativeAtl.NativeString* value)
    {
        ContentControl target = netFrameworkElement_get(ElementRef(control)) as ContentControl;
        string text = ToManagedString(value);
        target.Content = text;
    }

    internal static unsafe void SetHeaderText(CWPFHeaderedContentControl* control, NativeAtl.NativeString* value)
    {
        HeaderedContentControl target = netFrameworkElement_get(ElementRef(control)) as HeaderedContentControl;
        string text = ToManagedString(value);
        target.Header = text;
    }

    /// <summary>
    /// Clears the WPF item list first and then the native child list; with del, the native side
    /// also deletes the children.
    /// </summary>
    internal static unsafe void ClearItems(CWPFItemsControl* control, bool del)
    {
        (netFrameworkElement_get(ElementRef(control)) as ItemsControl).Items.Clear();
        ClearChildCollection(ChildCollection(control), del);
    }

    internal static unsafe int GetItemCount(CWPFItemsControl* control)
    {
        return (netFrameworkElement_get(ElementRef(control)) as ItemsControl).Items.Count;
    }

    /// <summary>
    /// Each Press*Key method sends a key-down and key-up pair for one key to the element through
    /// CGHelper.RaiseKeyDownUpEvents.
    /// </summary>
    internal static unsafe void PressDownKey(CWPFItemsControl* control)
    {
        CGHelper.RaiseKeyDownUpEvents(netFrameworkElement_get(ElementRef(control)), Key.Down);
    }

    internal static unsafe void PressUpKey(CWPFItemsControl* control)
    {
        CGHelper.RaiseKeyDownUpEvents(netFrameworkElement_get(ElementRef(control)), Key.Up);
    }

    internal static unsafe void PressPageDownKey(CWPFItemsControl* control)
    {
        // Key.Next is WPF's name for the Page Down key.
        CGHelper.RaiseKeyDownUpEvents(netFrameworkElement_get(ElementRef(control)), Key.Next);
    }

    internal static unsafe void PressPageUpKey(CWPFItemsControl* control)
    {
        // Key.Prior is WPF's name for the Page Up key.
        CGHelper.RaiseKeyDownUpEvents(netFrameworkElement_get(ElementRef(control)), Key.Prior);
    }

    /// <summary>
    /// Refresh rebuilds the items view, applying sorting and filtering again.
    /// </summary>
    internal static unsafe void RefreshItems(CWPFItemsControl* control)
    {
        (netFrameworkElement_get(ElementRef(control)) as ItemsControl).Items.Refresh();
    }

    /// <summary>
    /// Empties the native child list without deleting the children, then disposes the items control
    /// itself. After this its slot is null, so later calls on this control that read the element
    /// throw.
    /// </summary>
    internal static unsafe void ResetItems(CWPFItemsControl* control)
    {
        ClearChildCollection(ChildCollection(control), false);
        DisposeContentElement((CWPFFrameworkElement*)control);
    }

    /// <summary>
    /// Items[index] throws ArgumentOutOfRangeException for an index outside the list. Items that
    /// are not UIElements, such as plain data objects, are skipped. The cast needs Visibility
    /// numbering: Visible 0, Hidden 1, Collapsed 2.
    /// </summary>
    internal static unsafe void SetItemVisibility(CWPFItemsControl* control, int index, CGVisibility.Kind value)
    {
        UIElement item = (netFrameworkElement_get(ElementRef(control)) as ItemsControl).Items[index] as UIElement;
        if (item != null)
        {
            item.Visibility = (Visibility)value;
        }
    }

    internal static unsafe void SetSelectorItemValue(CWPFSelector* selector, NativeAtl.NativeString* value)
    {
        string text = ToManagedString(value);
        CGHelper.SetItemValue(netFrameworkElement_get(ElementRef(selector)) as Selector, text);
    }

    /// <summary>
    /// Returns -1 when no matrix is stored, when the control is not a ListView, when nothing is
    /// under the mouse, or when the object found is not a CWPFMatrixRowRef. Otherwise IndexOfRowRef
    /// gives that row's position in the matrix.
    /// </summary>
    internal static unsafe int GetItemIndexAtMouse(CWPFSelector* selector)
    {
        int index = -1;
        // BindMenuItemsToMatrix writes this slot through the same offset.
        CWPFMatrixBase* matrix = *(CWPFMatrixBase**)((byte*)selector + MatrixOffset);
        if (matrix != null)
        {
            Selector control = netFrameworkElement_get(ElementRef(selector)) as Selector;
            // The position is relative to the control, which is what GetObjectAtPoint gets along
            // with it.
            Point position = Mouse.GetPosition(control);
            object item = null;
            if (control is ListView)
            {
                item = CGHelper.GetObjectAtPoint<ListViewItem>(control, position);
            }
            if (item != null)
            {
                CWPFMatrixRowRef row = item as CWPFMatrixRowRef;
                if (row != null)
                {
                    index = IndexOfRowRef(matrix, row);
                }
            }
        }
        return index;
    }

    /// <summary>
    /// Selector reports -1 when nothing is selected.
    /// </summary>
    internal static unsafe int GetSelectedIndex(CWPFSelector* selector)
    {
        return (netFrameworkElement_get(ElementRef(selector)) as Selector).SelectedIndex;
    }

    internal static unsafe void SetSelectedIndex(CWPFSelector* selector, int value)
    {
        (netFrameworkElement_get(ElementRef(selector)) as Selector).SelectedIndex = value;
    }

    /// <summary>
    /// SelectedValue is matched against each item's value, as chosen by SelectedValuePath.
    /// </summary>
    internal static unsafe void SetSelectedValue(CWPFSelector* selector, NativeAtl.NativeString* value)
    {
        Selector target = netFrameworkElement_get(ElementRef(selector)) as Selector;
        string text = ToManagedString(value);
        target.SelectedValue = text;
    }

    /// <summary>
    /// Subscribes SelectionChanged through SelectionChangedEventBinder, with the native event
    /// recorded on the control's own handler list.
    /// </summary>
    internal static unsafe void AttachSelectionChangedEvent(CWPFSelector* selector, DateChangedEventPtr* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)selector, @event, null, null);
        Selector target = netFrameworkElement_get(ElementRef(selector)) as Selector;
        SelectionChangedEventHandler handler = new SelectionChangedEventBinder(@event).OnEvent;
        target.SelectionChanged += handler;
    }

    internal static unsafe void AttachSelectionChangedFromSource(CWPFSelector* selector, NativeSelectionSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)selector, @event, null, null);
        Selector target = netFrameworkElement_get(ElementRef(selector)) as Selector;
        SelectionChangedEventHandler handler = new SelectorEventBinder(selector, @event).OnEvent;
        target.SelectionChanged += handler;
    }

    /// <summary>
    /// The name must resolve to a Selector; otherwise as gives null and the subscription throws.
    /// </summary>
    internal static unsafe void AttachSelectionChangedToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, DateChangedEventPtr* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        Selector target = FindNodeByName((CWPFWndBase*)dialog, name) as Selector;
        SelectionChangedEventHandler handler = new SelectionChangedEventBinder(@event).OnEvent;
        target.SelectionChanged += handler;
    }

    internal static unsafe void SetHeaderedItemsHeader(CWPFHeaderedItemsControl* control, NativeAtl.NativeString* value)
    {
        HeaderedItemsControl target = netFrameworkElement_get(ElementRef(control)) as HeaderedItemsControl;
        string text = ToManagedString(value);
        target.Header = text;
    }

    internal static unsafe double GetRangeValue(CWPFRangeBase* range)
    {
        return (netFrameworkElement_get(ElementRef(range)) as RangeBase).Value;
    }

    /// <summary>
    /// RangeBase coerces Value into the range from Minimum to Maximum. With Minimum 0 and Maximum
    /// 10, setting 15 stores 10, so set the bounds before the value.
    /// </summary>
    internal static unsafe void SetRangeValue(CWPFRangeBase* range, double value)
    {
        (netFrameworkElement_get(ElementRef(range)) as RangeBase).Value = value;
    }

    internal static unsafe double GetRangeMinimum(CWPFRangeBase* range)
    {
        return (netFrameworkElement_get(ElementRef(range)) as RangeBase).Minimum;
    }

    /// <summary>
    /// RangeBase coerces Maximum up to a new Minimum when the Minimum is larger; for example,
    /// setting Minimum 20 with Maximum 10 leaves Maximum 20.
    /// </summary>
    internal static unsafe void SetRangeMinimum(CWPFRangeBase* range, double value)
    {
        (netFrameworkElement_get(ElementRef(range)) as RangeBase).Minimum = value;
    }

    internal static unsafe double GetRangeMaximum(CWPFRangeBase* range)
    {
        return (netFrameworkElement_get(ElementRef(range)) as RangeBase).Maximum;
    }

    internal static unsafe void SetRangeMaximum(CWPFRangeBase* range, double value)
    {
        (netFrameworkElement_get(ElementRef(range)) as RangeBase).Maximum = value;
    }

    /// <summary>
    /// ValueChanged passes both the old and the new value to the binder, through
    /// RoutedPropertyChangedEventArgs&lt;double&gt;.
    /// </summary>
    internal static unsafe void AttachRangeValueChangedEvent(CWPFRangeBase* range, NativeRangeValueChangedEvent* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)range, @event, null, null);
        RangeBase target = netFrameworkElement_get(ElementRef(range)) as RangeBase;
        RoutedPropertyChangedEventHandler<double> handler = new RangeValueChangedEventBinder(@event).OnEvent;
        target.ValueChanged += handler;
    }

    internal static unsafe void AttachRangeValueChangedFromSource(CWPFRangeBase* range, NativeRangeBaseEvent* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)range, @event, null, null);
        RangeBase target = netFrameworkElement_get(ElementRef(range)) as RangeBase;
        RoutedPropertyChangedEventHandler<double> handler = new RangeBaseEventBinder(range, @event).OnEvent;
        target.ValueChanged += handler;
    }

    /// <summary>
    /// Click is declared on ButtonBase, so the element must be a ButtonBase.
    /// </summary>
    internal static unsafe void AttachClickEvent(CWPFButtonBase* button, NativeRoutedEventSource* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)button, @event, null, null);
        ButtonBase target = netFrameworkElement_get(ElementRef(button)) as ButtonBase;
        RoutedEventHandler handler = new RoutedEventBinder(@event).OnEvent;
        target.Click += handler;
    }

    internal static unsafe void AttachClickFromSource(CWPFButtonBase* button, NativeButtonBaseEvent* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)button, @event, null, null);
        ButtonBase target = netFrameworkElement_get(ElementRef(button)) as ButtonBase;
        RoutedEventHandler handler = new ButtonBaseEventBinder(button, @event).OnEvent;
        target.Click += handler;
    }

    /// <summary>
    /// as ButtonBase gives null for a missing name or a non-button element, and the subscription
    /// then throws.
    /// </summary>
    internal static unsafe void AttachClickToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {
        RegisterEventHandler(DialogEventHandler(dialog), @event, null, null);
        ButtonBase target = FindNodeByName((CWPFWndBase*)dialog, name) as ButtonBase;
        RoutedEventHandler handler = new RoutedEventBinder(@event).OnEvent;
        target.Click += handler;
    }

    /// <summary>
    /// A null matrix removes the ItemsSource binding. Any other matrix binds ItemsSource to its
    /// rows, and col becomes DisplayMemberPath as text: col 2 gives "2", so each item shows its
    /// row's "2" member. In both cases the matrix pointer is stored at MatrixOffset, where
    /// GetItemIndexAtMouse reads it.
    /// </summary>
    internal static unsafe void BindMenuItemsToMatrix(CWPFMenuBase* menu, CWPFMatrixBase* matrix, int col)
    {
        if (matrix == null)
        {
            DependencyProperty itemsSource = ItemsControl.ItemsSourceProperty;
            BindingOperations.ClearBinding(netFrameworkElement_get(ElementRef(menu)), itemsSource);
        }
        else
        {
            Binding binding = new Binding();
            binding.Source = GetRowsRef(matrix);
            FrameworkElement target = netFrameworkElement_get(ElementRef(menu));
            DependencyProperty itemsSource = ItemsControl.ItemsSourceProperty;
            target.SetBinding(itemsSource, binding);
            MenuBase menuBase = netFrameworkElement_get(ElementRef(menu)) as MenuBase;
            string displayPath = Convert.ToString(col);
            menuBase.DisplayMemberPath = displayPath;
        }
        *(CWPFMatrixBase**)((byte*)menu + MatrixOffset) = matrix;
    }

    /// <summary>
    /// The handler is built before registration because RegisterEventHandler must store the same
    /// delegate that ReleaseEventHandlers will remove. MenuItem.ClickEvent is added on the
    /// MenuBase, so clicks on any item bubble up to this one handler.
    /// </summary>
    internal static unsafe void AttachMenuClickEvent(CWPFMenuBase* menu, NativeRoutedEventSource* @event)
    {
        RoutedEventHandler handler = new RoutedEventBinder(@event).OnEvent;
        RegisterEventHandler((CWPFEventHandler*)menu, @event, MenuItem.ClickEvent, handler);
        MenuBase target = netFrameworkElement_get(ElementRef(menu)) as MenuBase;
        RoutedEvent clickEvent = MenuItem.ClickEvent;
        target.AddHandler(clickEvent, handler);
    }

    /// <summary>
    /// Same steps as AttachMenuClickEvent, but with MenuBaseEventBinder, which also gets the native
    /// menu pointer.
    /// </summary>
    internal static unsafe void AttachMenuClickFromSource(CWPFMenuBase* menu, NativeMenuBaseEvent* @event)
    {
        RoutedEventHandler handler = new MenuBaseEventBinder(menu, @event).OnEvent;
        RegisterEventHandler((CWPFEventHandler*)menu, @event, MenuItem.ClickEvent, handler);
        MenuBase target = netFrameworkElement_get(ElementRef(menu)) as MenuBase;
        RoutedEvent clickEvent = MenuItem.ClickEvent;
        target.AddHandler(clickEvent, handler);
    }

    /// <summary>
    /// The found menu is stored with the handler, so ReleaseEventHandlers removes the handler from
    /// that menu and not from the element it is given. The lookup comes before registration so that
    /// the target can be stored.
    /// </summary>
    internal static unsafe void AttachMenuClickToDialog(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {
        RoutedEventHandler handler = new RoutedEventBinder(@event).OnEvent;
        MenuBase target = FindNodeByName((CWPFWndBase*)dialog, name) as MenuBase;
        RegisterEventHandler(DialogEventHandler(dialog), @event, MenuItem.ClickEvent, handler, target);
        RoutedEvent clickEvent = MenuItem.ClickEvent;
        target.AddHandler(clickEvent, handler);
    }

    /// <summary>
    /// Both the element and its Children collection are null-checked before clearing. The native
    /// child list is then emptied without deleting its children.
    /// </summary>
    internal static unsafe void ClearPanelChildren(CWPFPanel* panel)
    {
        Panel target = netFrameworkElement_get(ElementRef(panel)) as Panel;
        if (target != null && target.Children != null)
        {
            target.Children.Clear();
        }
        ClearChildCollection(ChildCollection(panel), false);
    }

    /// <summary>
    /// The return value, which reports whether the window was visible before the call, is ignored
    /// by HideToolTipWindow.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    internal static extern unsafe int ShowWindow(WindowHandle* hWnd, int nCmdShow);

    /// <summary>
    /// The native side empties the child list and, with del, deletes the children.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("cgwpfcpp.dll", EntryPoint = "NativeChildCollection_Clear", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern unsafe void ClearChildCollection(std.NativeChildCollection* children, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool del);

    /// <summary>
    /// The handler list keeps the native event, which it owns from then on, and the routed handler
    /// added for it with the element it was added to (null for the element that ReleaseEventHandlers
    /// is given), so that ReleaseEventHandlers can remove that handler again.
    /// </summary>
    internal static unsafe void RegisterEventHandler(CWPFEventHandler* handler, void* @event, RoutedEvent routedEvent, Delegate @delegate, UIElement? element = null)
    {
        // A null event adds nothing to the native list, so callers without a native event can
        // still register a routed handler.
        if (@event != null)
        {
            PushBackPointer(&handler->m_Events, &@event);
        }
        if (routedEvent != null)
        {
            // The managed list is created on the first routed registration and stored through
            // SetRoutedEventHandlers; later calls add to the same list.
            List<Tuple<RoutedEvent, Delegate, UIElement>> handlers = GetRoutedEventHandlers(&handler->m_Handlers);
            if (handlers == null)
            {
                handlers = new List<Tuple<RoutedEvent, Delegate, UIElement>>();
                SetRoutedEventHandlers(&handler->m_Handlers, handlers);
            }
            // Duplicate registrations each get their own entry, and each is removed once on
            // release.
            handlers.Add(Tuple.Create(routedEvent, @delegate, element));
        }
    }

    /// <summary>
    /// Removes the routed handlers registered on the list from the element they were added to.
    /// </summary>
    internal static unsafe void ReleaseEventHandlers(CWPFEventHandler* handler, FrameworkElement element)
    {
        // Does nothing when no routed handler was ever registered on this list.
        List<Tuple<RoutedEvent, Delegate, UIElement>> handlers = GetRoutedEventHandlers(&handler->m_Handlers);
        if (handlers != null)
        {
            // With a null element, the handlers are not removed, but the list is still dropped
            // below.
            if (element != null)
            {
                foreach (Tuple<RoutedEvent, Delegate, UIElement> entry in handlers)
                {
                    (entry.Item3 ?? element).RemoveHandler(entry.Item1, entry.Item2);
                }
            }
            // Drops the list reference even after removals, so a second release finds nothing to
            // remove.
            SetRoutedEventHandlers(&handler->m_Handlers, null);
        }
    }
}
