/*
 * Connects native control objects to WPF elements and supplies the native container routines they
 * rely on. Each native control keeps its name string at offset 24, its managed element slot at 28,
 * its window pointer at 36 and a byte at 40. The Initialize methods fill these fields, and the
 * getters, setters and handler registrations then read the element back from the slot at 28, so
 * initialization must come first. Event registrations build a binder around the native event,
 * record it through RegisterEventHandler and then subscribe the WPF event. The rest works directly
 * on 32-bit pointer layouts of vectors (first, last and capacity end at 0, 4 and 8), tree nodes
 * and GC handles, growing buffers by half and capping counts so byte sizes fit in 32 bits.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;

internal partial class Module1
{
    /// <summary>
    /// Widens the signed byte to char with sign extension, so -1 becomes U+FFFF rather than 255.
    /// The element in the slot at offset 28 must be a CGTooth, or the as-cast yields null and the
    /// assignment throws.
    /// </summary>
    internal static unsafe void SetLageLin(NativeTooth* a, sbyte value)
    {
        (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTooth).LageLin = (char)value;
    }

    /// <summary>
    /// Narrows the char property to a signed byte unchecked, so only the low 8 bits survive: 65
    /// stays 65, and 200 reads back as -56.
    /// </summary>
    internal static unsafe sbyte GetLageZha(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTooth).LageZha;
    }

    /// <summary>
    /// Works like SetLageLin but for LageZha. Because of sign extension, every sbyte written here
    /// reads back unchanged through GetLageZha; for example, -56 is stored as U+FFC8, whose low
    /// byte is again -56.
    /// </summary>
    internal static unsafe void SetLageZha(NativeTooth* a, sbyte value)
    {
        (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTooth).LageZha = (char)value;
    }

    /// <summary>
    /// The enum is passed by its numeric value into allebex.CGColor, and CGHelper.GetCGColor turns
    /// it into the value assigned to Background.
    /// </summary>
    internal static unsafe void SetToothBackground(NativeTooth* a, CGColor.ColorKind value)
    {
        ((Control)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTooth)).Background = allebex.CGHelper.GetCGColor((allebex.CGColor)value);
    }

    /// <summary>
    /// Stores the window pointer at offset 36, creates a CGTeeth in the slot at 28, names it from
    /// the native string at 24, sets byte 40 to 1 and reports success. Every Initialize method in
    /// this code follows these steps with a different element type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeRuler(NativeRuler* a, CWPFWndBase* wnd)
    {
        *(int*)((nint)a + 36) = (int)wnd;
        NativeRuler* control = (NativeRuler*)((nint)a + 28);
        netFrameworkElement_set((NativeControlRef*)control, new allebex.CGTeeth());
        FrameworkElement element = netFrameworkElement_get((NativeControlRef*)control);
        // The native characters are copied into a new managed string and passed through
        // GetCachedString. WPF's Name setter rejects text that is not a valid element name by
        // throwing ArgumentException.
        string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)a + 24))));
        element.Name = text;
        *(sbyte*)((nint)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// Follows the same steps as InitializeRuler, but the element is a NativeDrawRef constructed
    /// from the native object a itself.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeDraw(NativeDraw* a, CWPFWndBase* wnd)
    {
        *(int*)((nint)a + 36) = (int)wnd;
        NativeDraw* control = (NativeDraw*)((nint)a + 28);
        netFrameworkElement_set((NativeControlRef*)control, new NativeDrawRef(a));
        FrameworkElement element = netFrameworkElement_get((NativeControlRef*)control);
        string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)a + 24))));
        element.Name = text;
        *(sbyte*)((nint)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// Only a NativeDrawRef in the slot works here; any other element type makes the as-cast null,
    /// and the assignment then throws.
    /// </summary>
    internal static unsafe void SetDrawFocusable(NativeDraw* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as NativeDrawRef).Focusable = value;
    }

    internal static unsafe void AttachDrawEvent(NativeDraw* a, NativeDrawEvent* @event)
    {
        // Registers with no routed event and no handler, so nothing is subscribed on the WPF side.
        // The event pointer stored at offset 44 is the only link kept.
        RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, null, null);
        *(int*)((nint)a + 44) = (int)@event;
    }

    /// <summary>
    /// Play, Pause and Stop rely on the Manual LoadedBehavior set in InitializeMediaElement, which
    /// is the mode WPF requires for controlling playback from code.
    /// </summary>
    internal static unsafe void PlayMedia(CWPFCGMediaElement* a)
    {
        ((MediaElement)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGMediaElement)).Play();
    }

    internal static unsafe void PauseMedia(CWPFCGMediaElement* a)
    {
        ((MediaElement)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGMediaElement)).Pause();
    }

    internal static unsafe void StopMedia(CWPFCGMediaElement* a)
    {
        ((MediaElement)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGMediaElement)).Stop();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeMediaElement(CWPFCGMediaElement* a, CWPFWndBase* wnd)
    {
        *(int*)((nint)a + 36) = (int)wnd;
        CWPFCGMediaElement* control = (CWPFCGMediaElement*)((nint)a + 28);
        // Manual loaded behaviour stops the media from starting on its own when loaded and leaves
        // playback to PlayMedia, PauseMedia and StopMedia.
        netFrameworkElement_set((NativeControlRef*)control, new allebex.CGMediaElement { LoadedBehavior = MediaState.Manual });
        FrameworkElement element = netFrameworkElement_get((NativeControlRef*)control);
        string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)a + 24))));
        element.Name = text;
        *(sbyte*)((nint)a + 40) = 1;
        return true;
    }

    internal static unsafe void SetMediaSource(CWPFCGMediaElement* a, NativeAtl.NativeString* value)
    {
        allebex.CGMediaElement media = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGMediaElement;
        // The string must form an absolute URI; the Uri constructor throws UriFormatException for
        // a relative one such as clip.mp4.
        Uri source = new Uri(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value))));
        ((MediaElement)media).Source = source;
    }

    internal static unsafe uint GetPickerColorRef(CWPFCGHSVColorPicker* a)
    {
        // Uses the same false flag as SetPickerColor, so a color set and then read back goes
        // through matching conversions.
        return Color2COLORREF((netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGHSVColorPicker).Color, false);
    }

    internal static unsafe void SetPickerColor(CWPFCGHSVColorPicker* a, uint value)
    {
        Color color = COLORREF2Color(value, false);
        (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGHSVColorPicker).Color = color;
    }

    /// <summary>
    /// Follows the same steps as InitializeRuler, with a CGHSVColorPicker as the element.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeColorPicker(CWPFCGHSVColorPicker* a, CWPFWndBase* wnd)
    {
        *(int*)((nint)a + 36) = (int)wnd;
        CWPFCGHSVColorPicker* picker = (CWPFCGHSVColorPicker*)((nint)a + 28);
        netFrameworkElement_set((NativeControlRef*)picker, new allebex.CGHSVColorPicker());
        FrameworkElement element = netFrameworkElement_get((NativeControlRef*)picker);
        string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)a + 24))));
        element.Name = text;
        *(sbyte*)((nint)a + 40) = 1;
        return true;
    }

    internal static unsafe void AttachIndexMarkerToTab(CWPFCGIndexMarker* a, CWPFDialog* wnd)
    {
        // Only when AttachToDialog reports that the element belongs to wnd does it search the
        // dialog window's template. If the template has no PART_TabBorder, or that part is not a
        // CGTabBorder, the marker is left unplaced.
        if (AttachToDialog((CWPFFrameworkElement*)a, (CWPFWndBase*)wnd))
        {
            Window window = GetDialogWindow(wnd);
            ControlTemplate template = window.Template;
            string partName = "PART_TabBorder";
            // FindName on a template needs the templated window as its second argument so that it
            // returns the part instance applied to that window.
            allebex.CGTabBorder border = template.FindName(partName, window) as allebex.CGTabBorder;
            // Setting Child replaces whatever the border held before with the marker element from
            // slot 28.
            if (border != null)
            {
                new allebex.CGIndexMarker();
                ((Decorator)border).Child = (UIElement)netFrameworkElement_get((NativeControlRef*)((nint)a + 28));
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMenuItemChecked(CWPFCGIndexMarker* a, int index)
    {
        MenuItem item = (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGIndexMarker).GetMenuItem(index);
        // An item that is not visible always reports unchecked; for example, IsChecked true with
        // Visibility Collapsed returns false.
        return item.Visibility == Visibility.Visible && item.IsChecked;
    }

    /// <summary>
    /// Sets IsChecked whatever the item's visibility, so a hidden item can hold a checked state
    /// that IsMenuItemChecked still reports as false.
    /// </summary>
    internal static unsafe void SetMenuItemChecked(CWPFCGIndexMarker* a, int index, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGIndexMarker).GetMenuItem(index).IsChecked = value;
    }

    internal static unsafe void AddIndexMarkerClickHandler(CWPFCGIndexMarker* a, NativeRoutedEventSource* @event)
    {
        // The binder wraps the native routed-event source, and its OnEvent becomes the WPF
        // handler. The same handler, together with MenuItem.ClickEvent, is recorded through
        // RegisterEventHandler before being added to the marker.
        RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, MenuItem.ClickEvent, handler);
        allebex.CGIndexMarker marker = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGIndexMarker;
        // MenuItem.Click bubbles, so one handler on the marker receives clicks from every MenuItem
        // inside it.
        RoutedEvent clickEvent = MenuItem.ClickEvent;
        ((UIElement)marker).AddHandler(clickEvent, handler);
    }

    internal static unsafe void AddIndexMarkerClickHandler(CWPFCGIndexMarker* a, NativeClickEventSource* @event)
    {
        // Wired like the routed-source overload, except that IndexMarkerEventBinder also receives
        // the native marker pointer a along with the click source.
        RoutedEventHandler handler = new RoutedEventHandler(new IndexMarkerEventBinder(a, @event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, MenuItem.ClickEvent, handler);
        allebex.CGIndexMarker marker = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGIndexMarker;
        RoutedEvent clickEvent = MenuItem.ClickEvent;
        ((UIElement)marker).AddHandler(clickEvent, handler);
    }

    internal static unsafe void AddIndexMarkerClickHandler(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {
        RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        // The marker is found by name in the dialog, and the registration is recorded on the
        // dialog object at offset 152 with the marker passed in as well.
        allebex.CGIndexMarker marker = FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGIndexMarker;
        RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), (void*)@event, MenuItem.ClickEvent, handler, marker);
        RoutedEvent clickEvent = MenuItem.ClickEvent;
        ((UIElement)marker).AddHandler(clickEvent, handler);
    }

    /// <summary>
    /// Follows the same steps as InitializeRuler, with a CGIndexMarker as the element.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeIndexMarker(CWPFCGIndexMarker* a, CWPFWndBase* wnd)
    {
        *(int*)((nint)a + 36) = (int)wnd;
        CWPFCGIndexMarker* control = (CWPFCGIndexMarker*)((nint)a + 28);
        netFrameworkElement_set((NativeControlRef*)control, new allebex.CGIndexMarker());
        FrameworkElement element = netFrameworkElement_get((NativeControlRef*)control);
        string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)a + 24))));
        element.Name = text;
        *(sbyte*)((nint)a + 40) = 1;
        return true;
    }

    internal static unsafe int GetTrafficSelectedIndex(CWPFCGTrafficLight* a)
    {
        // Selector reports -1 when nothing is selected.
        return ((Selector)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTrafficLight)).SelectedIndex;
    }

    /// <summary>
    /// Assigning -1 clears the selection.
    /// </summary>
    internal static unsafe void SetTrafficSelectedIndex(CWPFCGTrafficLight* a, int value)
    {
        ((Selector)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTrafficLight)).SelectedIndex = value;
    }

    /// <summary>
    /// The native enum is cast by number, so its values must line up with WPF's Horizontal = 0 and
    /// Vertical = 1.
    /// </summary>
    internal static unsafe void SetTrafficOrientation(CWPFCGTrafficLight* a, CGOrientation.OrientationKind value)
    {
        (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTrafficLight).Orientation = (Orientation)value;
    }

    internal static unsafe void AddTrafficLightSelectionChangedHandler(CWPFCGTrafficLight* a, DateChangedEventPtr* @event)
    {
        // Records the native event with no routed event or handler, then adds a
        // SelectionChangedEventBinder through the Selector's SelectionChanged event accessor.
        RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, null, null);
        allebex.CGTrafficLight trafficLight = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTrafficLight;
        SelectionChangedEventHandler handler = new SelectionChangedEventHandler(new SelectionChangedEventBinder(@event).OnEvent);
        ((Selector)trafficLight).SelectionChanged += handler;
    }

    internal static unsafe void AddTrafficLightSelectionChangedHandler(CWPFCGTrafficLight* a, NativeSelectionEventSourceAlt* @event)
    {
        RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, null, null);
        allebex.CGTrafficLight trafficLight = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGTrafficLight;
        // Works like the other overload, except that TrafficLightEventBinder also receives the
        // native control pointer a.
        SelectionChangedEventHandler handler = new SelectionChangedEventHandler(new TrafficLightEventBinder(a, @event).OnEvent);
        ((Selector)trafficLight).SelectionChanged += handler;
    }

    internal static unsafe void AddTrafficLightSelectionChangedHandler(NativeAtl.NativeString* name, CWPFDialog* dialog, DateChangedEventPtr* @event)
    {
        // Recorded on the dialog object at offset 152 before the traffic light is looked up by
        // name. Unlike the index-marker variant, no element is passed to RegisterEventHandler.
        RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), (void*)@event, null, null);
        allebex.CGTrafficLight trafficLight = FindNodeByName((CWPFWndBase*)dialog, name) as allebex.CGTrafficLight;
        SelectionChangedEventHandler handler = new SelectionChangedEventHandler(new SelectionChangedEventBinder(@event).OnEvent);
        ((Selector)trafficLight).SelectionChanged += handler;
    }

    /// <summary>
    /// Follows the same steps as InitializeRuler, with a CGTrafficLight as the element.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeTrafficLight(CWPFCGTrafficLight* a, CWPFWndBase* wnd)
    {
        *(int*)((nint)a + 36) = (int)wnd;
        CWPFCGTrafficLight* control = (CWPFCGTrafficLight*)((nint)a + 28);
        netFrameworkElement_set((NativeControlRef*)control, new allebex.CGTrafficLight());
        FrameworkElement element = netFrameworkElement_get((NativeControlRef*)control);
        string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)a + 24))));
        element.Name = text;
        *(sbyte*)((nint)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// Only forwards to CGCalculator.OnChangeTarget; no state is kept here.
    /// </summary>
    internal static unsafe void RefreshCalculator(CWPFCGCalculator* a)
    {
        (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as allebex.CGCalculator).OnChangeTarget();
    }

    internal static unsafe void ShowIconToolTip(CWPFCGIconToolTip* a, NativeAtl.NativeString* text, CWPFFrameworkElement* placementtarget, NativeAtl.NativeString* title, int timeout)
    {
        FrameworkElement target;
        // A null native target leaves target null, and ShowToolTipCore then skips the placement
        // settings. Otherwise the element in the target's slot at 28 is used.
        if (placementtarget != null)
        {
            target = netFrameworkElement_get((NativeControlRef*)((nint)placementtarget + 28));
        }
        else
        {
            target = null;
        }
        ShowToolTipCore(a, text, target, title, timeout);
    }

    internal static unsafe void ShowIconToolTip(CWPFCGIconToolTip* a, NativeAtl.NativeString* text, WindowHandle* placementtarget, NativeAtl.NativeString* title, int timeout)
    {
        UIElement target = null;
        if (placementtarget != null)
        {
            // The window handle is wrapped through HwndSource.FromHwnd. Its RootVisual becomes the
            // target only if it is a UIElement; any other root leaves the target null.
            target = HwndSource.FromHwnd((IntPtr)(void*)placementtarget).RootVisual as UIElement;
        }
        ShowToolTipCore(a, text, target, title, timeout);
    }

    internal static void CloseToolTip(ToolTip tt)
    {
        // Has to run on the tooltip's dispatcher thread, which CloseToolTipCallback arranges.
        tt.IsOpen = false;
    }

    internal static unsafe void HideIconToolTip(CWPFCGIconToolTip* a)
    {
        CWPFCGIconToolTip* toolTip = (CWPFCGIconToolTip*)((nint)a + 28);
        // The slot is checked first because ShowToolTipCore creates the ToolTip lazily, so hiding
        // before any show does nothing.
        if ((object)netFrameworkElement_get((NativeControlRef*)toolTip) != null)
        {
            (netFrameworkElement_get((NativeControlRef*)toolTip) as ToolTip).IsOpen = false;
        }
    }

    /// <summary>
    /// Runs on a thread-pool thread started by the Timer. It therefore passes the close to the
    /// tooltip's Dispatcher with Invoke at Background priority, and Invoke blocks until the
    /// dispatcher has run it.
    /// </summary>
    internal static void CloseToolTipCallback(object info)
    {
        ToolTip toolTip = info as ToolTip;
        if (toolTip != null)
        {
            Dispatcher dispatcher = toolTip.Dispatcher;
            Action<ToolTip> close = new Action<ToolTip>(CloseToolTip);
            dispatcher.Invoke(DispatcherPriority.Background, close, toolTip);
        }
    }

    internal static unsafe void ShowToolTipCore(CWPFCGIconToolTip* a, NativeAtl.NativeString* text, UIElement placementtarget, NativeAtl.NativeString* title, int timeout)
    {
        // One ToolTip is created per native object and then reused; each call replaces its content
        // with a fresh CGIconToolTipContent.
        if ((object)netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) == null)
        {
            netFrameworkElement_set((NativeControlRef*)((nint)a + 28), new ToolTip());
        }
        ToolTip toolTip = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as ToolTip;
        allebex.CGIconToolTipContent content = new allebex.CGIconToolTipContent();
        toolTip.Content = content;
        string titleText = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
        string bodyText = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)text)));
        // SetText takes the body first and the title second.
        content.SetText(bodyText, titleText);
        // Without a target, the ToolTip keeps its existing Placement and PlacementTarget,
        // including any set by an earlier call.
        if (placementtarget != null)
        {
            toolTip.Placement = PlacementMode.Center;
            toolTip.PlacementTarget = placementtarget;
        }
        // With StaysOpen false, WPF also closes the tooltip on a click outside it, independent of
        // the timer.
        toolTip.StaysOpen = false;
        toolTip.IsOpen = true;
        // A timeout of zero or less falls back to the tooltip's attached ShowDuration in
        // milliseconds; for example, timeout 0 with a ShowDuration of 3000 closes it after 3
        // seconds.
        if (timeout <= 0)
        {
            timeout = ToolTipService.GetShowDuration(toolTip);
        }
        // One-shot timer: the due time is timeout milliseconds, and a period of -1 turns off
        // repeats, so CloseToolTipCallback runs once with the ToolTip as its state.
        new Timer(new TimerCallback(CloseToolTipCallback), toolTip, timeout, -1);
    }

    internal static unsafe void ReleaseVectorBuffer(std.NativeVector* a)
    {
        TidyVector(a);
    }

    internal static unsafe void ClearTreeNodes(std.NativeMap* a)
    {
        // The map's first field points to its head sentinel, whose link at offset 4 is the root.
        // The whole tree under the root is freed, then the head's three links point back at the
        // head and the count at offset 4 of the map is zeroed, which matches the state
        // CreateTreeHead builds.
        std.NativeTreeNode* head = (std.NativeTreeNode*)*(int*)a;
        DestroyTreeNodes((std.NativeTreeDestroyer*)a, (std.NativeTreeAllocator*)a, (std.NativeTreeNode*)*(int*)((nint)head + 4));
        *(int*)((nint)head + 4) = (int)head;
        *(int*)head = (int)head;
        *(int*)((nint)head + 8) = (int)head;
        *(int*)((nint)a + 4) = 0;
    }

    /// <summary>
    /// Takes over right's capacity end, last and first, zeroing each field in right so it ends up
    /// empty. The previous pointers in a are overwritten, not released.
    /// </summary>
    internal static unsafe std.IntVectorBase* MoveAssignBuffer(std.IntVectorBase* a, std.IntVectorBase* right)
    {
        int capacityEnd = *(int*)((nint)right + 8);
        *(int*)((nint)right + 8) = 0;
        int end = *(int*)((nint)right + 4);
        *(int*)((nint)right + 4) = 0;
        int first = *(int*)right;
        *(int*)right = 0;
        *(int*)a = first;
        *(int*)((nint)a + 4) = end;
        *(int*)((nint)a + 8) = capacityEnd;
        return a;
    }

    /// <summary>
    /// Releases every 4-byte string slot from first up to last, then sets last back to first. The
    /// buffer and the capacity end at offset 8 stay, so the vector is empty but keeps its storage;
    /// an empty vector skips the loop.
    /// </summary>
    internal static unsafe void DestroyElements(std.ColumnIndexVector* a)
    {
        NativeAtl.NativeString* end = (NativeAtl.NativeString*)*(int*)((nint)a + 4);
        NativeAtl.NativeString* current = (NativeAtl.NativeString*)*(int*)a;
        while (current != end)
        {
            ReleaseNativeObject(current);
            current = (NativeAtl.NativeString*)((nint)current + 4);
        }
        *(int*)((nint)a + 4) = *(int*)a;
    }

    internal static unsafe NativeAtl.NativeString* AppendElement(std.ColumnIndexVector* a, NativeAtl.NativeString* value)
    {
        int end = *(int*)((nint)a + 4);
        // Room remains while last differs from the capacity end. For example, first 0x100, last
        // 0x108 and end 0x110 leave two free slots, so the string is appended in place; last equal
        // to end goes through EmplaceReallocate.
        if (end != *(int*)((nint)a + 8))
        {
            return AppendElementAtEnd(a, value);
        }
        return EmplaceReallocate(a, (NativeAtl.NativeString*)end, value);
    }

    /// <summary>
    /// Copy-constructs the string into the slot at last, advances last by one 4-byte element and
    /// returns the old last, which is the address of the new element. Callers must have checked
    /// that there is room.
    /// </summary>
    internal static unsafe NativeAtl.NativeString* AppendElementAtEnd(std.ColumnIndexVector* a, NativeAtl.NativeString* value)
    {
        CopyConstructNativeString((NativeAtl.NativeString*)*(int*)((nint)a + 4), value);
        int position = *(int*)((nint)a + 4);
        *(int*)((nint)a + 4) = position + 4;
        return (NativeAtl.NativeString*)position;
    }

    [SecuritySafeCritical]
    internal static unsafe XmlDocument GetXmlDocument(NativeXmlHandle* a)
    {
        // The first 4 bytes hold a GCHandle as an integer. The handle's target is cast to
        // XmlDocument, so a null target returns null and a target of any other type throws
        // InvalidCastException.
        IntPtr pointer = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)pointer;
        return (XmlDocument)handle.Target;
    }

    /// <summary>
    /// Reads the document from the handle slot in the same way as GetXmlDocument.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe XmlDocument ReadXmlDocument(NativeXmlHandle* a)
    {
        IntPtr pointer = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)pointer;
        return (XmlDocument)handle.Target;
    }

    /// <summary>
    /// Replaces the handle's target in place, so every reader of this slot sees the new document.
    /// The slot must already hold a handle from AllocXmlHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe NativeXmlHandle* SetXmlDocumentHandle(NativeXmlHandle* a, XmlDocument t)
    {
        IntPtr pointer = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)pointer;
        handle.Target = t;
        return a;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. Reading the slot afterwards turns zero into a
    /// GCHandle, which throws InvalidOperationException.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeXmlDocumentHandle(NativeXmlHandle* a)
    {
        IntPtr pointer = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// Allocates a normal handle with a null target, so the slot is valid for SetXmlDocumentHandle
    /// before any document exists. The handle is stored as a 32-bit integer.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe NativeXmlHandle* AllocXmlHandle(NativeXmlHandle* a)
    {
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)pointer.ToPointer();
        return a;
    }

    /// <summary>
    /// Uses the same handle-slot pattern as the XML methods, with the target cast to TreeViewItem.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe TreeViewItem GetTreeViewItem(NativeTreeViewHandle* a)
    {
        IntPtr pointer = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)pointer;
        return (TreeViewItem)handle.Target;
    }

    /// <summary>
    /// Frees and zeroes the slot in the same way as FreeXmlDocumentHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeTreeViewItemHandle(NativeTreeViewHandle* a)
    {
        IntPtr pointer = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// This wrapper and the other Release wrappers differ only in their pointer type; each one
    /// treats its event as a CWPFEvent for ReleaseEvent.
    /// </summary>
    internal static unsafe void ReleaseSelectionChangedEvent(CWPFSelectionChangedEvent* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    internal static unsafe void ReleaseBaseEvent(IntChangedHandleSlot* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    internal static unsafe void ReleaseRoutedPropertyChangedEvent(CWPFRoutedPropertyChangedEventObject* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    internal static unsafe void ReleaseDataValidationEvent(CWPFCGDataValidationEvent* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    internal static unsafe void ReleaseCommitEditEvent(CWPFExecutedCommitEditEvent* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    internal static unsafe void ReleaseBeginningEditEvent(CWPFDataGridBeginningEditEvent* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    internal static unsafe void ReleaseTextChangedEvent(CWPFTextChangedEvent* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    /// <summary>
    /// Frees the block in the first field only when it is non-zero. The field itself is not
    /// cleared.
    /// </summary>
    internal static unsafe void FreeAllocation(std.NativeAllocation* a)
    {
        uint pointer = (uint)(*(int*)a);
        if (pointer != 0u)
        {
            FreeMemory((void*)pointer);
        }
    }

    /// <summary>
    /// The head pointer and count are zeroed before CreateTreeHead, so both fields hold defined
    /// values while the allocation runs.
    /// </summary>
    internal static unsafe std.NativeMap* InitializeMap(std.NativeMap* a, std.NativeMapArgument* argument)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)a = (int)CreateTreeHead((std.NativeTreeAllocator*)a);
        return a;
    }

    /// <summary>
    /// Allocates room for newCapacity ints, points first and last at its start and puts the
    /// capacity end newCapacity*4 bytes later. For example, newCapacity 8 at 0x2000 gives an end of
    /// 0x2020 and a size of 0.
    /// </summary>
    internal static unsafe void ReallocateBuffer(std.IntVectorBase* a, uint newCapacity)
    {
        int* buffer = AllocateIntBuffer((std.IntVector*)a, newCapacity);
        *(int*)a = (int)buffer;
        *(int*)((nint)a + 4) = (int)buffer;
        *(int*)((nint)a + 8) = (int)((int)newCapacity * 4 + (nint)buffer);
    }

    internal static unsafe void ReleaseTabSelectionChangedEvent(CWPFTabSelectionChangedEvent* a)
    {
        ReleaseEvent((CWPFEvent*)a);
    }

    /// <summary>
    /// Does nothing, because alignment values are plain 4-byte enums with nothing to destroy.
    /// </summary>
    internal static unsafe void DestroyAlignmentRange(std.NativeVector* a, CGHorizontalAlignment.AlignmentKind* first, CGHorizontalAlignment.AlignmentKind* last)
    {
    }

    /// <summary>
    /// The byte at offset 13 is 1 only on the head sentinel, so the loop stops when it reaches the
    /// sentinel. Each pass recursively frees the subtree at offset 8, then steps to the link at
    /// offset 0 and deletes the current 20-byte node.
    /// </summary>
    internal static unsafe void DestroyTreeNodes(std.NativeTreeDestroyer* a, std.NativeTreeAllocator* allocator, std.NativeTreeNode* rootNode)
    {
        while (*(sbyte*)((nint)rootNode + 13) == 0)
        {
            DestroyTreeNodes(a, allocator, (std.NativeTreeNode*)*(int*)((nint)rootNode + 8));
            std.NativeTreeNode* node = rootNode;
            // The next node is read before delete because the current node's memory is gone
            // afterwards.
            rootNode = (std.NativeTreeNode*)*(int*)rootNode;
            delete((void*)node, 20u);
        }
    }

    /// <summary>
    /// Size and capacity are pointer differences shifted right by 2, since the elements are 4-byte
    /// ints. Shrinking only moves last; growing within capacity zero-fills the gap; growing past
    /// capacity reallocates; an equal size changes nothing. For example, size 3, capacity 8 and
    /// newSize 5 zeroes two ints and moves last by 8 bytes.
    /// </summary>
    internal static unsafe void ResizeVector(std.IntVectorBase* a, uint newSize, std._Value_init_tag* value)
    {
        int end = *(int*)((nint)a + 4);
        int first = *(int*)a;
        uint size = (uint)(end - first >> 2);
        if (newSize < size)
        {
            *(int*)((nint)a + 4) = (int)newSize * 4 + first;
        }
        else if (newSize > size)
        {
            if (newSize > (uint)(*(int*)((nint)a + 8) - first >> 2))
            {
                ResizeReallocate(a, newSize, value);
            }
            else
            {
                *(int*)((nint)a + 4) = (int)ValueConstructRange((int*)end, newSize - size, (std.IntVector*)a);
            }
        }
    }

    /// <summary>
    /// The sentinel's three link fields point to itself, and bytes 12 and 13 are set to 1. The 1 at
    /// offset 13 is what DestroyTreeNodes stops on.
    /// </summary>
    internal static unsafe std.NativeTreeNode* CreateTreeHead(std.NativeTreeAllocator* allocator)
    {
        std.NativeTreeNode* head = AllocateTreeNodes(allocator, 1u);
        *(int*)head = (int)head;
        *(int*)((nint)head + 4) = (int)head;
        *(int*)((nint)head + 8) = (int)head;
        *(sbyte*)((nint)head + 12) = 1;
        *(sbyte*)((nint)head + 13) = 1;
        return head;
    }

    /// <summary>
    /// Grows by half: capacity 10 gives 15, unless newSize is larger (newSize 20 gives 20).
    /// 1073741823 is the largest count of 4-byte elements whose byte size fits in 32 bits, and
    /// comparing against that cap minus half keeps the addition from overflowing.
    /// </summary>
    internal static unsafe uint GetVectorMaxSize(std.NativeVector* a, uint newSize)
    {
        uint capacity = (uint)(*(int*)((nint)a + 8) - *(int*)a >> 2);
        uint half = capacity >> 1;
        if (capacity > 1073741823u - half)
        {
            return 1073741823u;
        }
        uint geometric = half + capacity;
        return geometric >= newSize ? geometric : newSize;
    }

    internal static unsafe CGHorizontalAlignment.AlignmentKind* AllocateAlignmentArray(std.NativeAlignmentAllocator* a, uint count)
    {
        // Counts above 1073741823 would overflow count*4 in 32 bits, so they are rejected through
        // ThrowBadAlloc. Blocks of 4096 bytes or more come from AllocateAligned, smaller ones from
        // @new, and a count of zero returns null without allocating.
        if (count > 1073741823u)
        {
            ThrowBadAlloc();
        }
        uint bytes = count * 4u;
        void* memory;
        if (bytes >= 4096u)
        {
            memory = AllocateAligned(bytes);
        }
        else if (bytes != 0u)
        {
            memory = @new(bytes);
        }
        else
        {
            memory = null;
        }
        return (CGHorizontalAlignment.AlignmentKind*)memory;
    }

    internal static unsafe std.NativeTreeNode* AllocateTreeNodes(std.NativeTreeAllocator* a, uint count)
    {
        // 214748364 is 4294967295 / 20 rounded down, so count*20 for the 20-byte nodes cannot
        // overflow; the size tiers are the same as in AllocateAlignmentArray.
        if (count > 214748364u)
        {
            ThrowBadAlloc();
        }
        uint bytes = count * 20u;
        void* memory;
        if (bytes >= 4096u)
        {
            memory = AllocateAligned(bytes);
        }
        else if (bytes != 0u)
        {
            memory = @new(bytes);
        }
        else
        {
            memory = null;
        }
        return (std.NativeTreeNode*)memory;
    }

    /// <summary>
    /// Uses the same half-growth and cap as GetVectorMaxSize, read from the collection's first and
    /// capacity-end fields.
    /// </summary>
    internal static unsafe uint GetMapMaxSize(std.NativeChildCollection* a, uint newSize)
    {
        uint capacity = (uint)(*(int*)((nint)a + 8) - *(int*)a >> 2);
        uint half = capacity >> 1;
        if (capacity > 1073741823u - half)
        {
            return 1073741823u;
        }
        uint geometric = half + capacity;
        return geometric >= newSize ? geometric : newSize;
    }

    /// <summary>
    /// Does nothing; the element pointers need no destruction, and the objects they point to are
    /// not released here.
    /// </summary>
    internal static unsafe void DestroyFrameworkRange(std.NativeChildCollection* a, CWPFFrameworkElement** first, CWPFFrameworkElement** last)
    {
    }

    /// <summary>
    /// Uses the same overflow check and size tiers as AllocateAlignmentArray, here for 4-byte
    /// element pointers.
    /// </summary>
    internal static unsafe CWPFFrameworkElement** AllocateFrameworkArray(std.NativeFrameworkAllocator* a, uint count)
    {
        if (count > 1073741823u)
        {
            ThrowBadAlloc();
        }
        uint bytes = count * 4u;
        void* memory;
        if (bytes >= 4096u)
        {
            memory = AllocateAligned(bytes);
        }
        else if (bytes != 0u)
        {
            memory = @new(bytes);
        }
        else
        {
            memory = null;
        }
        return (CWPFFrameworkElement**)memory;
    }

    internal static unsafe int* MoveIntRange2(int* first, int* last, int* destination, std.IntVector* allocator)
    {
        int bytes = (int)((nint)last - (nint)first);
        // memmove allows the source and destination ranges to overlap, so a range can shift within
        // one buffer.
        memmove((void*)destination, (void*)first, (uint)bytes);
        // Returns the end of the copied range; for example, 12 bytes moved to 0x300 returns 0x30C.
        return (int*)((bytes >> 2) * 4 + (nint)destination);
    }

    /// <summary>
    /// Performs the same overlapping move as MoveIntRange2, for alignment values.
    /// </summary>
    internal static unsafe CGHorizontalAlignment.AlignmentKind* MoveAlignmentRange(CGHorizontalAlignment.AlignmentKind* first, CGHorizontalAlignment.AlignmentKind* last, CGHorizontalAlignment.AlignmentKind* destination, std.NativeAlignmentAllocator* allocator)
    {
        int bytes = (int)((nint)last - (nint)first);
        memmove((void*)destination, (void*)first, (uint)bytes);
        return (CGHorizontalAlignment.AlignmentKind*)((bytes >> 2) * 4 + (nint)destination);
    }

    /// <summary>
    /// Performs the same overlapping move as MoveIntRange2, for element pointers.
    /// </summary>
    internal static unsafe CWPFFrameworkElement** MoveFrameworkRange(CWPFFrameworkElement** first, CWPFFrameworkElement** last, CWPFFrameworkElement** destination, std.NativeFrameworkAllocator* allocator)
    {
        int bytes = (int)((nint)last - (nint)first);
        memmove((void*)destination, (void*)first, (uint)bytes);
        return (CWPFFrameworkElement**)((bytes >> 2) * 4 + (nint)destination);
    }

    /// <summary>
    /// Releases the string's contents, and only when bit 0 of flags is set also deletes its 4-byte
    /// storage. The returned pointer is a in either case.
    /// </summary>
    internal static unsafe void* DeleteBufferAndFree(NativeAtl.NativeString* a, uint flags)
    {
        ReleaseNativeObject(a);
        if ((flags & 1u) != 0u)
        {
            delete((void*)a, 4u);
        }
        return (void*)a;
    }

    internal static unsafe void DestroyNodeContainer(std.NativeContainer* a)
    {
        ReleaseNodeBuffer((std.NativeNodeBuffer*)a);
    }

    internal static unsafe void DestroyNodeContainerAlt(std.NativeContainerAlt* a)
    {
        ReleaseNodeBuffer((std.NativeNodeBuffer*)a);
    }

    /// <summary>
    /// The node pointer is held at offset 4; zero is skipped, and otherwise one 20-byte node is
    /// deleted.
    /// </summary>
    internal static unsafe void ReleaseNodeBuffer(std.NativeNodeBuffer* a)
    {
        uint pointer = (uint)(*(int*)((nint)a + 4));
        if (pointer != 0u)
        {
            delete((void*)pointer, 20u);
        }
    }

    /// <summary>
    /// Scans to the terminating zero. A non-empty string not already ending in 92 (a backslash)
    /// gets one appended plus a new terminator, so the buffer needs two bytes beyond the current
    /// length; for example, C:\temp becomes C:\temp\. An empty string is left as it is.
    /// </summary>
    internal static unsafe void AppendBackslash(sbyte* str)
    {
        if (str != null)
        {
            sbyte* end = str;
            while (*end != 0)
            {
                end = (sbyte*)((nint)end + 1);
            }
            uint length = (uint)(int)((nint)end - (nint)str);
            if (length > 0u && *(sbyte*)((nint)str + (int)length - 1) != 92)
            {
                *(sbyte*)((nint)str + (int)length) = 92;
                *(sbyte*)((nint)str + (int)length + 1) = 0;
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateDirectoryChecked(sbyte* dir, _SECURITY_ATTRIBUTES* secattr)
    {
        // A non-zero result means success. On failure with security attributes it retries once
        // without them, so the directory may get default security; with no attributes, a failure
        // returns false at once. An existing directory also counts as a failure.
        if (CreateDirectoryA(dir, secattr) != 0)
        {
            return true;
        }
        if (secattr != null)
        {
            return CreateDirectoryA(dir, null) != 0;
        }
        return false;
    }

    internal static void AddColumnDefinition(Grid grid, ValueType width)
    {
        ColumnDefinition column = new ColumnDefinition();
        // The width arrives boxed and is unboxed as GridLength, so any other boxed value type
        // throws InvalidCastException.
        column.Width = (GridLength)width;
        grid.ColumnDefinitions.Add(column);
    }

    internal static void AddRowDefinition(Grid grid, ValueType height)
    {
        RowDefinition row = new RowDefinition();
        // Follows the same unboxing rule as AddColumnDefinition.
        row.Height = (GridLength)height;
        grid.RowDefinitions.Add(row);
    }

    internal static void AddGridChild(Grid grid, FrameworkElement element, int row, int column, int rowspan, int columnspan)
    {
        // A negative row or column selects the last defined one; for example, row -1 with three
        // row definitions places the element in row 2. Spans below 2 are not set, which leaves
        // Grid's default of 1.
        if (row < 0)
        {
            row = grid.RowDefinitions.Count - 1;
        }
        if (column < 0)
        {
            column = grid.ColumnDefinitions.Count - 1;
        }
        Grid.SetRow(element, row);
        Grid.SetColumn(element, column);
        if (rowspan >= 2)
        {
            Grid.SetRowSpan(element, rowspan);
        }
        if (columnspan >= 2)
        {
            Grid.SetColumnSpan(element, columnspan);
        }
        grid.Children.Add(element);
    }

    internal static unsafe void BringElementIntoView(CWPFFrameworkElement* a)
    {
        // Asks WPF to bring the element into view, which an enclosing ScrollViewer handles by
        // scrolling.
        netFrameworkElement_get((NativeControlRef*)((nint)a + 28)).BringIntoView();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FocusElement(CWPFFrameworkElement* a)
    {
        // Returns WPF's Focus result, which is false when the element cannot take keyboard focus.
        return netFrameworkElement_get((NativeControlRef*)((nint)a + 28)).Focus();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MoveFocusElement(CWPFFrameworkElement* a, [MarshalAs(UnmanagedType.U1)] bool prev)
    {
        // prev selects the previous element in tab order, otherwise the next; the result tells
        // whether focus moved.
        FocusNavigationDirection direction = prev ? FocusNavigationDirection.Previous : FocusNavigationDirection.Next;
        TraversalRequest request = new TraversalRequest(direction);
        return netFrameworkElement_get((NativeControlRef*)((nint)a + 28)).MoveFocus(request);
    }

    internal static unsafe void InvalidateElementVisual(CWPFFrameworkElement* a)
    {
        // Marks the element's rendering as invalid so WPF redraws it on a later layout pass rather
        // than immediately.
        netFrameworkElement_get((NativeControlRef*)((nint)a + 28)).InvalidateVisual();
    }

    /// <summary>
    /// The native side creates the element in the window if it is not created yet, and tells
    /// whether it belongs to that window.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFFrameworkElement_AttachTo", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool AttachToDialog(CWPFFrameworkElement* el, CWPFWndBase* wnd);

    /// <summary>
    /// ANSI variant: the path is a null-terminated byte string, and a zero result means failure.
    /// </summary>
    [DllImport("kernel32.dll")]
    internal static extern unsafe int CreateDirectoryA(sbyte* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes);

    /// <summary>
    /// The event's arguments handle at offset 4 is freed with the event.
    /// </summary>
    internal static unsafe void ReleaseEvent(CWPFEvent* a)
    {
        FreeEventArgsHandle((EventArgsHandle*)((nint)a + 4));
    }

    /// <summary>
    /// The vector is full: it moves to a buffer grown by half before the string is copied in.
    /// </summary>
    internal static unsafe NativeAtl.NativeString* EmplaceReallocate(std.ColumnIndexVector* a, NativeAtl.NativeString* position, NativeAtl.NativeString* value)
    {
        // Asks for one slot past the full position. For example, a full vector of 4 strings from
        // 0x100 to 0x110 passes 5 to ComputeGrownCapacityForStrings, and after the move
        // AppendElementAtEnd has room.
        uint capacity = ComputeGrownCapacityForStrings(a, (uint)((nint)position - *(int*)a >> 2) + 1u);
        MoveToBuffer(a, AllocateStringBuffer((std.StringAllocator*)a, capacity), capacity * 4u);
        return AppendElementAtEnd(a, value);
    }

    internal static unsafe void ResizeReallocate(std.IntVectorBase* a, uint newSize, std._Value_init_tag* value)
    {
        // The old size is read before MoveToBuffer changes the pointers. After the move, newSize
        // minus size ints are zeroed from the moved last; for example, growing from 8 to 12 zeroes
        // 4 ints.
        uint size = (uint)(*(int*)((nint)a + 4) - *(int*)a >> 2);
        uint capacity = GrowCapacityFor(a, newSize);
        MoveToBuffer(a, AllocateIntBuffer((std.IntVector*)a, capacity), capacity * 4u);
        *(int*)((nint)a + 4) = (int)ValueConstructRange((int*)*(int*)((nint)a + 4), newSize - size, (std.IntVector*)a);
    }

    /// <summary>
    /// Value-initialises count ints at first and returns the end of them.
    /// </summary>
    internal static unsafe int* ValueConstructRange(int* first, uint count, std.IntVector* allocator)
    {
        for (uint index = 0u; index < count; index++)
        {
            first[index] = 0;
        }
        return first + count;
    }
}
