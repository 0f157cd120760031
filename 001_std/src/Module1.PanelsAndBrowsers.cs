/*
 * Creates and drives WPF panels, an ink canvas, a video capture element, two kinds of web browser,
 * emoji controls and a fluid wrap panel on behalf of native objects reached through raw pointers.
 * It also holds helpers for GCHandle slots and for grid definitions. Each Create method builds a
 * control, stores it in the control reference at offset 28 of the native object and marks that
 * object created. The setters and pointer-based Attach methods read the control back from that
 * reference and cast it with as. Event attach methods come in three shapes: a plain native event,
 * a native event bound together with the owning object, and a lookup by element name inside a
 * dialog, which registers with the handler block at offset 152 of the dialog. GCHandle helpers
 * keep managed objects reachable from native memory by storing each handle as a 32-bit value in
 * the first four bytes of a holder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Windows.Forms.Integration;
using System.Windows.Ink;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Wpf;
using OxyPlot.Axes;

using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Printing;
using PMargins = System.Printing.PageImageableArea;
using CefSharp;
using CefSharp.Wpf;
using Emoji.Wpf;
using WPFSpark;
using allebex;
using Encoding=System.Text.Encoding;
using Xceed.Wpf.Toolkit;

internal unsafe partial class Module1
{
    /// <summary>
    /// Every Create* method follows the same order: store the owning window pointer at offset 36,
    /// create the WPF object into the control reference at offset 28, name it from the native
    /// string at offset 24, then set the byte at offset 40 to 1. The name is assigned after the
    /// object is stored because netFrameworkElement_get reads it back through the reference.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateStackPanel(CWPFStackPanel*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        // obj is the address of the control-reference field at offset 28 inside the same native
        // object, not a separate allocation, so the cast only changes how that memory is viewed.
        CWPFStackPanel* obj = (CWPFStackPanel*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new StackPanel());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        (netFrameworkElement_get((NativeControlRef*)obj) as StackPanel).Orientation = ((*((Byte*)self + 56) == 0) ? Orientation.Vertical : Orientation.Horizontal);
        // The byte at offset 56 picks the orientation: 0 gives a vertical stack, and any other
        // value, such as 1, gives a horizontal one. The method returns true whenever it gets this
        // far; a failing constructor throws instead of returning false.
        return true;
    }

    /// <summary>
    /// Follows the stack panel's creation path, and the byte at offset 56 again maps 0 to Vertical
    /// and nonzero to Horizontal. Item sizes stay at WrapPanel's defaults until SetWrapItemWidth or
    /// SetWrapItemHeight is called.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateWrapPanel(CWPFWrapPanel*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFWrapPanel* obj = (CWPFWrapPanel*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new WrapPanel());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        (netFrameworkElement_get((NativeControlRef*)obj) as WrapPanel).Orientation = ((*((Byte*)self + 56) == 0) ? Orientation.Vertical : Orientation.Horizontal);
        return true;
    }

    /// <summary>
    /// Gives every child slot this width, while the WrapPanel default of NaN lets each child keep
    /// its own desired width. If the control at offset 28 is not a WrapPanel, the as cast yields
    /// null and the assignment throws NullReferenceException, and the same holds for every setter
    /// here.
    /// </summary>
    internal static void SetWrapItemWidth(CWPFWrapPanel*self, Double value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WrapPanel).ItemWidth = value;
    }

    /// <summary>
    /// Same rule for height: a value of 40 makes every item slot 40 units tall, whatever the
    /// children ask for.
    /// </summary>
    internal static void SetWrapItemHeight(CWPFWrapPanel*self, Double value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WrapPanel).ItemHeight = value;
    }

    /// <summary>
    /// The byte at offset 56 sets LastChildFill: nonzero makes the last child take all remaining
    /// space, and 0 leaves it docked to its side like the others.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateDockPanel(CWPFDockPanel*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFDockPanel* obj = (CWPFDockPanel*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new DockPanel());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        (netFrameworkElement_get((NativeControlRef*)obj) as DockPanel).LastChildFill = (*((Byte*)self + 56) != 0);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateUniformGrid(CWPFUniformGrid*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFUniformGrid* obj = (CWPFUniformGrid*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new UniformGrid());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        UniformGrid ctrl = netFrameworkElement_get((NativeControlRef*)obj) as UniformGrid;
        // Rows come from the 32-bit value at offset 56 and columns from the one at offset 60.
        Int32 num = *((Int32*)((SByte*)self + 56));
        // Zero keeps UniformGrid's default of 0, which lets the grid derive that dimension from
        // the child count. For example, Rows 3, Columns 0 and 7 children lay out as 3 columns.
        if (num != 0)
        {
            ctrl.Rows = num;
        }
        num = *((Int32*)((SByte*)self + 60));
        if (num != 0)
        {
            ctrl.Columns = num;
        }
        return true;
    }

    /// <summary>
    /// Unlike creation, the setter passes 0 through, which returns rows to automatic sizing.
    /// UniformGrid rejects negative values with an exception.
    /// </summary>
    internal static void SetUniformGridRows(CWPFUniformGrid*self, Int32 value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as UniformGrid).Rows = value;
    }

    /// <summary>
    /// Same behavior for columns: 0 lets the grid derive the column count from the rows and the
    /// number of children.
    /// </summary>
    internal static void SetUniformGridColumns(CWPFUniformGrid*self, Int32 value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as UniformGrid).Columns = value;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateGrid(CWPFGrid*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFGrid* grid = (CWPFGrid*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)grid, new Grid());
        netFrameworkElement_get((NativeControlRef*)grid).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        // Rows are read from the native string at offset 60 and columns from offset 56. An empty
        // string adds no definitions of that kind.
        InitGridDefinitions(self, (NativeAtl.NativeString*)((SByte*)self + 60), (NativeAtl.NativeString*)((SByte*)self + 56), false);
        return true;
    }

    internal static void CopyGridColumnDefinitions(CWPFGrid*self, CWPFGrid*srcgrid)
    {
        // The grid behind srcgrid is passed as the first argument and this object's grid as the
        // second.
        CGHelper.BindColumnDefinitions(netFrameworkElement_get((NativeControlRef*)((SByte*)srcgrid + 28)) as Grid, (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Grid));
    }

    /// <summary>
    /// index must name an existing row, or RowDefinitions raises ArgumentOutOfRangeException. The
    /// text is parsed culture-invariantly, so "1.5*" is one and a half star shares and "Auto" sizes
    /// the row to its content.
    /// </summary>
    internal static void SetGridRowDefinition(CWPFGrid*self, Int32 index, NativeAtl.NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Grid).RowDefinitions[index].Height = (GridLength)ConvertFromNativeString(value, new GridLengthConverter());
    }

    /// <summary>
    /// Same as the row setter but for ColumnDefinitions.Width; "120" gives a fixed 120-unit column.
    /// </summary>
    internal static void SetGridColumnDefinition(CWPFGrid*self, Int32 index, NativeAtl.NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Grid).ColumnDefinitions[index].Width = (GridLength)ConvertFromNativeString(value, new GridLengthConverter());
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateCanvas(CWPFCanvas*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFCanvas* obj = (CWPFCanvas*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new Canvas());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    internal static void AddChildToInkCanvas(CWPFInkCanvas*self, CWPFFrameworkElement*el)
    {
        // The child is added only when AttachToDialog succeeds, and it is checked against
        // this canvas's owning window at offset 36.
        if (AttachToDialog(el, (CWPFWndBase*)*(Int32*)((SByte*)self + 36)))
        {
            // The child's control reference also sits at offset 28 of its own native object.
            UIElement uIElement = netFrameworkElement_get((NativeControlRef*)((SByte*)el + 28));
            // All four attached offsets are set to 0. InkCanvas uses Left and Top when both sides
            // are given, so the child is pinned to the canvas's top-left corner.
            InkCanvas.SetTop(uIElement, 0.0);
            InkCanvas.SetLeft(uIElement, 0.0);
            InkCanvas.SetBottom(uIElement, 0.0);
            InkCanvas.SetRight(uIElement, 0.0);
            (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).Children.Add(uIElement);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateInkCanvas(CWPFInkCanvas*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFInkCanvas* obj = (CWPFInkCanvas*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new InkCanvas());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    /// <summary>
    /// Removes only ink strokes; child elements added through AddChildToInkCanvas stay in place.
    /// </summary>
    internal static void ClearInkStrokes(CWPFInkCanvas*self)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).Strokes.Clear();
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean IsInkCanvasEmpty(CWPFInkCanvas*self)
    {
        // Counts strokes only, so a canvas that holds child elements but no ink still reports
        // empty.
        return (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).Strokes.Count == 0;
    }

    internal static Double GetInkDefaultWidth(CWPFInkCanvas*self)
    {
        // Reads only the width. SetInkDefaultSize keeps width and height equal, so after
        // SetInkDefaultSize with 4 this returns 4.
        return (Double)(netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).DefaultDrawingAttributes.Width;
    }

    internal static void SetInkDefaultSize(CWPFInkCanvas*self, Double value)
    {
        // DefaultDrawingAttributes is fetched once, and both dimensions are set on that same
        // object, so the pen tip is square in size.
        DrawingAttributes defaultDrawingAttributes = (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).DefaultDrawingAttributes;
        defaultDrawingAttributes.Width = value;
        defaultDrawingAttributes.Height = value;
    }

    /// <summary>
    /// The native value is cast straight to InkCanvasEditingMode with no translation, so the native
    /// numbering must match WPF's enum value for value.
    /// </summary>
    internal static void SetInkEditingMode(CWPFInkCanvas*self, CGInkCanvasEditingMode.InkEditingModeValue value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).EditingMode = (InkCanvasEditingMode)value;
    }

    /// <summary>
    /// Same direct cast for StylusTip; the native values must line up with WPF's Rectangle and
    /// Ellipse numbering.
    /// </summary>
    internal static void SetInkStylusTip(CWPFInkCanvas*self, CGInkCanvasStylusTip.InkStylusTipValue value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).DefaultDrawingAttributes.StylusTip = (StylusTip)value;
    }

    internal static void SetInkColor(CWPFInkCanvas*self, UInt32 value)
    {
        // COLORREF2Color turns the native COLORREF value into a WPF Color. Because it goes into
        // DefaultDrawingAttributes, it shapes strokes drawn from now on.
        Color color = COLORREF2Color(value, true);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).DefaultDrawingAttributes.Color = color;
    }

    internal static void AttachStrokeCollectedHandler(CWPFInkCanvas*self, NativeStrokeCollectedEvent* @event)
    {
        // Here RegisterEventHandler gets no routed event and no delegate, and StrokeCollected is
        // subscribed with += below. The StrokeErased overloads instead pass both values and use
        // AddHandler.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).StrokeCollected += new StrokeCollectedEventBinding(@event).OnEvent;
    }

    internal static void AttachStrokeCollectedHandler(CWPFInkCanvas*self, NativeInkCanvasEvent* @event)
    {
        // InkCanvasEventBinding also receives self, whereas StrokeCollectedEventBinding gets only
        // the native event.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).StrokeCollected += new InkCanvasEventBinding(self, @event).OnEvent;
    }

    internal static void AttachStrokeCollectedHandler(NativeAtl.NativeString* name, CWPFDialog*dialog, NativeStrokeCollectedEvent* @event)
    {
        // Registers with the handler block at offset 152 of the dialog and finds the InkCanvas by
        // name under it. If the lookup yields no InkCanvas, the as cast gives null and += throws
        // NullReferenceException.
        RegisterEventHandler((CWPFEventHandler*)((SByte*)dialog + 152), (void*)@event, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as InkCanvas).StrokeCollected += new StrokeCollectedEventBinding(@event).OnEvent;
    }

    internal static void AttachStrokeErasedHandler(CWPFInkCanvas*self, NativeRoutedEventSource* @event)
    {
        // The delegate is built once, and that same instance goes to both RegisterEventHandler and
        // AddHandler.
        RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, InkCanvas.StrokeErasedEvent, handler);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).AddHandler(InkCanvas.StrokeErasedEvent, handler);
    }

    internal static void AttachStrokeErasedHandler(CWPFInkCanvas*self, NativeInkStrokeEvent* @event)
    {
        // Same pattern as the overload above, but with a binding that also receives self.
        RoutedEventHandler handler = new RoutedEventHandler(new InkCanvasStrokeEventBinding(self, @event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, InkCanvas.StrokeErasedEvent, handler);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as InkCanvas).AddHandler(InkCanvas.StrokeErasedEvent, handler);
    }

    internal static void AttachStrokeErasedHandler(NativeAtl.NativeString* name, CWPFDialog*dialog, NativeRoutedEventSource* @event)
    {
        RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        // The canvas is looked up before registration, because this overload also hands it to
        // RegisterEventHandler as a fifth argument.
        InkCanvas inkCanvas = FindNodeByName((CWPFWndBase*)dialog, name) as InkCanvas;
        RegisterEventHandler((CWPFEventHandler*)((SByte*)dialog + 152), (void*)@event, InkCanvas.StrokeErasedEvent, handler, inkCanvas);
        inkCanvas.AddHandler(InkCanvas.StrokeErasedEvent, handler);
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateVideoCapture(CWPFVideoCaptureElement*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFVideoCaptureElement* obj = (CWPFVideoCaptureElement*)((SByte*)self + 28);
        // The element comes from WPFMediaKit's DirectShow controls; this code does not choose a
        // capture device.
        netFrameworkElement_set((NativeControlRef*)obj, new WPFMediaKit.DirectShow.Controls.VideoCaptureElement());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    /// <summary>
    /// Opens the DirectShow property page of the capture element and returns nothing to native
    /// code.
    /// </summary>
    internal static void ShowVideoCapturePropertyPage(CWPFVideoCaptureElement*self)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WPFMediaKit.DirectShow.Controls.VideoCaptureElement).ShowPropertyPage();
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateWebBrowser(CWPFWebBrowser*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFWebBrowser* obj = (CWPFWebBrowser*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new WebBrowser());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    internal static void NavigateWebBrowser(CWPFWebBrowser*self, NativeAtl.NativeString* url, NativeAtl.NativeString* targetFrameName)
    {
        // An empty target frame uses the single-argument Navigate. Otherwise the four-argument
        // overload is used, with null post data and null extra headers.
        if (IsNativeStringEmpty((NativeAtl.NativeString2*)targetFrameName))
        {
            (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser).Navigate(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)url))));
            return;
        }
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser).Navigate(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)url))), GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)targetFrameName))), null, null);
    }

    internal static SHDocVw.IWebBrowser2 GetActiveXWebBrowser(WebBrowser w)
    {
        // Reads the non-public AxIWebBrowser2 instance property by reflection to reach the COM
        // browser behind WebBrowser. The as cast yields null if that value is not an IWebBrowser2.
        return typeof(WebBrowser).GetProperty("AxIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(w, null) as SHDocVw.IWebBrowser2;
    }

    internal static void NavigateWebBrowserSilently(CWPFWebBrowser*self, NativeAtl.NativeString* url, NativeAtl.NativeString* targetFrameName)
    {
        SHDocVw.IWebBrowser2 browser = GetActiveXWebBrowser(netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser);
        // Silent is set on the COM browser itself, so dialog boxes stay suppressed for this
        // navigation and for later ones on the same control.
        browser.Silent = true;
        // new_obj stays null and is passed by reference for the flags, post data and headers slots
        // of Navigate2.
        object new_obj = null;
        object obj = new_obj;
        // An empty frame name leaves the target argument null.
        if (!(IsNativeStringEmpty((NativeAtl.NativeString2*)targetFrameName)))
        {
            obj = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)targetFrameName)));
        }
        object targetFrameName2 = obj;
        object url2 = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)url)));
        // Navigate2 takes every argument as ref object, in the order URL, flags, target frame,
        // post data and headers.
        browser.Navigate2(ref url2, ref new_obj, ref targetFrameName2, ref new_obj, ref new_obj);
    }

    /// <summary>
    /// NavigateToString renders the given markup directly instead of loading it from a URL.
    /// </summary>
    internal static void LoadWebBrowserHtml(CWPFWebBrowser*self, NativeAtl.NativeString* html)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser).NavigateToString(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)html))));
    }

    internal static void AttachLoadCompletedHandler(CWPFWebBrowser*self, NativeLoadCompletedEvent* @event)
    {
        // Binds only the native event; the overload below also hands self to its binding.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser).LoadCompleted += new LoadCompletedEventBinding(@event).OnEvent;
    }

    internal static void AttachLoadCompletedHandler(CWPFWebBrowser*self, NativeLoadCompletedDialogEvent* @event)
    {
        // WebBrowserEventBinding receives self as well as the event.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser).LoadCompleted += new WebBrowserEventBinding(self, @event).OnEvent;
    }

    internal static void AttachLoadCompletedHandler(NativeAtl.NativeString* name, CWPFDialog*dialog, NativeLoadCompletedEvent* @event)
    {
        // Registers with the dialog's handler block at offset 152. A name that resolves to no
        // WebBrowser makes the as cast null, and += then throws.
        RegisterEventHandler((CWPFEventHandler*)((SByte*)dialog + 152), (void*)@event, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as WebBrowser).LoadCompleted += new LoadCompletedEventBinding(@event).OnEvent;
    }

    internal static void AttachNavigatingHandler(CWPFWebBrowser*self, NativeNavigatingEvent* @event)
    {
        // Navigating is raised before each navigation starts; this overload binds only the native
        // event.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser).Navigating += new NavigatingEventBinding(@event).OnEvent;
    }

    internal static void AttachNavigatingHandler(CWPFWebBrowser*self, NativeNavigatingDialogEvent* @event)
    {
        // WebBrowserNavigationEventBinding also receives self.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as WebBrowser).Navigating += new WebBrowserNavigationEventBinding(self, @event).OnEvent;
    }

    internal static void AttachNavigatingHandler(NativeAtl.NativeString* name, CWPFDialog*dialog, NativeNavigatingEvent* @event)
    {
        // Named lookup under the dialog, with the same null-cast behavior as the other named
        // overloads.
        RegisterEventHandler((CWPFEventHandler*)((SByte*)dialog + 152), (void*)@event, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as WebBrowser).Navigating += new NavigatingEventBinding(@event).OnEvent;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateCefWebControl(CWPFCefWebControl*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFCefWebControl* obj = (CWPFCefWebControl*)((SByte*)self + 28);
        // ChromiumWebBrowser from CefSharp.Wpf takes the same creation path as the WPF controls.
        netFrameworkElement_set((NativeControlRef*)obj, new ChromiumWebBrowser());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    internal static void LoadCefHtml(CWPFCefWebControl*self, NativeAtl.NativeString* html, [MarshalAs(UnmanagedType.U1)] Boolean wait)
    {
        // LoadHtml serves the markup under a fixed address and loads it, so each call replaces the
        // page currently shown.
        WebBrowserExtensions.LoadHtml((IWebBrowser)(netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as ChromiumWebBrowser), GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)html))), "http://test/page");
    }

    internal static void EvaluateCefScript(CWPFCefWebControl*self, NativeAtl.NativeString* js)
    {
        // The browser and the script text go to CGHelper.CefEvaluateScript; no result comes back
        // to native code.
        CGHelper.CefEvaluateScript(netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as ChromiumWebBrowser, GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)js))));
    }

    internal static void ShutdownCefSharp()
    {
        // Takes no object pointer and delegates to CGHelper.DeInitCefSharp.
        CGHelper.DeInitCefSharp();
    }

    internal static void AttachJavascriptMessageHandler(CWPFCefWebControl*self, NativeJavascriptMessageEvent* @event)
    {
        // JavascriptMessageReceived fires when page script posts a message through CefSharp's
        // messaging API. This overload binds only the native event.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as ChromiumWebBrowser).JavascriptMessageReceived += new JavascriptMessageReceivedEventBinding(@event).OnEvent;
    }

    internal static void AttachJavascriptMessageHandler(CWPFCefWebControl*self, NativeCefEvent* @event)
    {
        // CefWebControlEventBinding also receives self.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as ChromiumWebBrowser).JavascriptMessageReceived += new CefWebControlEventBinding(self, @event).OnEvent;
    }

    internal static void AttachJavascriptMessageHandler(NativeAtl.NativeString* name, CWPFDialog*dialog, NativeJavascriptMessageEvent* @event)
    {
        // Named lookup under the dialog, registering with the block at offset 152. A missing
        // ChromiumWebBrowser makes += throw NullReferenceException.
        RegisterEventHandler((CWPFEventHandler*)((SByte*)dialog + 152), (void*)@event, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as ChromiumWebBrowser).JavascriptMessageReceived += new JavascriptMessageReceivedEventBinding(@event).OnEvent;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateEmojiPicker(CWPFEmojiPicker*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFEmojiPicker* obj = (CWPFEmojiPicker*)((SByte*)self + 28);
        // Picker comes from Emoji.Wpf.
        netFrameworkElement_set((NativeControlRef*)obj, new Picker());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    /// <summary>
    /// The value is converted with UTF8ToS, whereas names and URLs go through GetNativeStringChars
    /// and GetCachedString.
    /// </summary>
    internal static void SetEmojiSelection(CWPFEmojiPicker*self, NativeAtl.NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Picker).Selection = UTF8ToS(value);
    }

    internal static void AttachEmojiPickedHandler(CWPFEmojiPicker*self, NativeEmojiPickedEvent* @event)
    {
        // Picked is raised when the user chooses an emoji; this overload binds only the native
        // event.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Picker).Picked += new EmojiPickedEventBinding(@event).OnEvent;
    }

    internal static void AttachEmojiPickedHandler(CWPFEmojiPicker*self, NativeEmojiEvent* @event)
    {
        // EmojiPickerEventBinding also receives self.
        RegisterEventHandler((CWPFEventHandler*)self, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Picker).Picked += new EmojiPickerEventBinding(self, @event).OnEvent;
    }

    internal static void AttachEmojiPickedHandler(NativeAtl.NativeString* name, CWPFDialog*dialog, NativeEmojiPickedEvent* @event)
    {
        // Named lookup under the dialog; a name that resolves to no Picker makes += throw.
        RegisterEventHandler((CWPFEventHandler*)((SByte*)dialog + 152), (void*)@event, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as Picker).Picked += new EmojiPickedEventBinding(@event).OnEvent;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateEmojiTextBlock(CWPFEmojiTextBlock*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFEmojiTextBlock* obj = (CWPFEmojiTextBlock*)((SByte*)self + 28);
        netFrameworkElement_set((NativeControlRef*)obj, new Emoji.Wpf.TextBlock());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    /// <summary>
    /// Text is converted with UTF8ToS, the same conversion as the picker selection.
    /// </summary>
    internal static void SetEmojiTextBlockText(CWPFEmojiTextBlock*self, NativeAtl.NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Emoji.Wpf.TextBlock).Text = UTF8ToS(value);
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static Boolean CreateFluidWrapPanel(CWPFFluidWrapPanel*self, CWPFWndBase*wnd)
    {
        *(Int32*)((SByte*)self + 36) = (Int32)wnd;
        CWPFFluidWrapPanel* obj = (CWPFFluidWrapPanel*)((SByte*)self + 28);
        // FluidWrapPanel comes from WPFSpark.
        netFrameworkElement_set((NativeControlRef*)obj, new FluidWrapPanel());
        netFrameworkElement_get((NativeControlRef*)obj).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((SByte*)self + 24))));
        *((SByte*)self + 40) = 1;
        return true;
    }

    internal static void RemoveFluidItem(CWPFFluidWrapPanel*self, CWPFFrameworkElement*el)
    {
        (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as FluidWrapPanel).FluidItems.Remove((UIElement)netFrameworkElement_get((NativeControlRef*)((SByte*)el + 28)));
        // The element leaves FluidItems first, and then the native CWPFPanel_RemoveChild export
        // removes it as a panel child.
        RemovePanelChild((CWPFPanel*)self, el);
    }

    internal static void ClearFluidItems(CWPFFluidWrapPanel*self)
    {
        FluidWrapPanel fluidWrapPanel = (netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as FluidWrapPanel);
        // The checks cover a control that is missing or not a FluidWrapPanel, and a panel whose
        // FluidItems is null. ClearPanelChildren runs in every case.
        if (fluidWrapPanel != null && fluidWrapPanel.FluidItems != null)
        {
            fluidWrapPanel.FluidItems.Clear();
        }
        ClearPanelChildren((CWPFPanel*)self);
    }

    [SecuritySafeCritical]
    internal static WndRef GetWindowRefFromHandle(ComponentRootHost*t)
    {
        // The first four bytes at t hold the GCHandle as a 32-bit integer, and the explicit cast
        // rebuilds the handle from it. Target is then cast to WndRef: a null target gives null,
        // and a target of another type throws InvalidCastException.
        GCHandle handle = (GCHandle)new IntPtr(*(Int32*)t);
        return (WndRef)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeGCHandle(NativeGCHandlePointer*t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(Int32*)t);
        // Freeing lets the target be collected, and the slot is then zeroed. A second call on the
        // same slot throws InvalidOperationException at the cast, because a zero IntPtr is not a
        // valid handle.
        handle.Free();
        *(Int32*)t = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static NativeGCHandlePointer* AllocGCHandle(NativeGCHandlePointer*t)
    {
        // GCHandle.Alloc(null) makes a Normal handle with no target. A target can be set later
        // through Target, as SetAxHostRefTarget does, and it stays alive until the handle is
        // freed. t is returned so the call can be used inline.
        IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
        *(Int32*)t = (Int32)ptr.ToPointer();
        return t;
    }

    [SecuritySafeCritical]
    internal static CWPFAxHostRef GetAxHostRefFromHandle(AxControlHolder*t)
    {
        // Returns the handle's target as CWPFAxHostRef and leaves the handle allocated.
        GCHandle handle = (GCHandle)new IntPtr(*(Int32*)t);
        return (CWPFAxHostRef)handle.Target;
    }

    [SecuritySafeCritical]
    internal static CWPFAxHostRef GetAxHostRefFromHandleCopy(AxControlHolder*t)
    {
        // Same read as GetAxHostRefFromHandle: the handle stays allocated and its target is
        // returned by reference.
        GCHandle handle = (GCHandle)new IntPtr(*(Int32*)t);
        return (CWPFAxHostRef)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static AxControlHolder* SetAxHostRefTarget(AxControlHolder*t, CWPFAxHostRef ct)
    {
        // Only the target changes; the handle value stored at t stays the same, so native copies
        // of it remain valid.
        GCHandle handle = (GCHandle)new IntPtr(*(Int32*)t);
        handle.Target = ct;
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeAxHostHandle(AxControlHolder*t)
    {
        // Same release as FreeGCHandle, and the slot is zeroed afterwards.
        GCHandle handle = (GCHandle)new IntPtr(*(Int32*)t);
        handle.Free();
        *(Int32*)t = 0;
    }

    /// <summary>
    /// Native export from cgwpfcpp.dll, called with the cdecl convention; RemoveFluidItem uses it
    /// after updating FluidItems.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFPanel_RemoveChild", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void RemovePanelChild(CWPFPanel*self, CWPFFrameworkElement*el);

    internal static object ConvertFromNativeString(NativeAtl.NativeString* value, System.ComponentModel.TypeConverter converter)
    {
        // Parsing is culture-invariant, so "2.5" means two and a half even where a comma is the
        // decimal separator. Malformed text makes the converter throw.
        return converter.ConvertFromInvariantString(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value))));
    }

    /// <summary>
    /// The definitions are lists such as "Auto,*,120", one GridLength per row or column.
    /// </summary>
    internal static void InitGridDefinitions(CWPFGrid*self, NativeAtl.NativeString* rows, NativeAtl.NativeString* columns, Boolean shared)
    {
        // Relies on the Grid already being stored at offset 28, as CreateGrid does before calling
        // this method.
        Grid grid = netFrameworkElement_get((NativeControlRef*)((SByte*)self + 28)) as Grid;
        GridLengthConverter converter = new GridLengthConverter();
        if (!IsNativeStringEmpty((NativeAtl.NativeString2*)rows))
        {
            // Each comma-separated piece becomes one row. For example, "2*,*" gives two star rows
            // that share the height in a 2:1 ratio.
            foreach (string height in new string(GetNativeStringChars((NativeAtl.NativeString2*)rows)).Split(','))
            {
                // The converter returns a boxed GridLength, which is passed on as ValueType.
                AddRowDefinition(grid, (ValueType)converter.ConvertFromInvariantString(height));
            }
        }
        if (!IsNativeStringEmpty((NativeAtl.NativeString2*)columns))
        {
            // Columns follow the same rule: "100,*" gives a fixed 100-unit column and a column
            // that fills the remaining width.
            foreach (string width in new string(GetNativeStringChars((NativeAtl.NativeString2*)columns)).Split(','))
            {
                AddColumnDefinition(grid, (ValueType)converter.ConvertFromInvariantString(width));
            }
        }
    }
}
