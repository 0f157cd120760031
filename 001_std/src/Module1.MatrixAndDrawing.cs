using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal unsafe partial class Module1 {
    // CWPFFilterEvent
    internal static unsafe void SetFilterAccepted(CWPFFilterEvent* a, [MarshalAs(UnmanagedType.U1)] bool value) {
        // Offset 4 holds a handle to the args only while DispatchEvent runs. Args of another type
        // turn into null under as, and then the assignment throws NullReferenceException.
        FilterEventArgs args = GetEventArgs((EventArgsHandle*)((byte*)a + 4)) as FilterEventArgs;
        args.Accepted = value;
    }

    // CWPFFilterEvent2
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllowFilterEvent(CWPFFilterEvent2* a) { return true; }

    // CWPFOnRender
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllowRenderEvent(CWPFOnRender* a) { return true; }

    /// <summary>
    /// Each call replaces the pen at offset 12 with a new one. The pen handle must already be
    /// allocated, since SetPenHandle only changes its target.
    /// </summary>
    internal static unsafe void SetStrokePen(CWPFOnRender* a, CGColor.ColorKind color, double thickness, CGDashStyle.CGDashKind dashstyle)
    {
        PenHandleSlot* p = (PenHandleSlot*)((byte*)a + 12);
        SetPenHandle(p, new Pen(allebex.CGHelper.GetCGColor((allebex.CGColor)color), thickness));
        // Solid and unknown kinds leave the new pen's dash style as WPF creates it, which is
        // solid.
        switch (dashstyle)
        {
            case CGDashStyle.CGDashKind.Dot: {
                GetPen(p).DashStyle = DashStyles.Dot;
                break;
            }
            case CGDashStyle.CGDashKind.Dash: {
                GetPen(p).DashStyle = DashStyles.Dash;
                break;
            }
            case CGDashStyle.CGDashKind.DashDot: {
                GetPen(p).DashStyle = DashStyles.DashDot;
                break;
            }
            case CGDashStyle.CGDashKind.DashDotDot: {
                GetPen(p).DashStyle = DashStyles.DashDotDot;
                return;
            }
            default: return;
        }
    }

    /// <summary>
    /// The same as the overload above, but the colour is given as a uint and made into a brush by
    /// CreateSolidColorBrush.
    /// </summary>
    internal static unsafe void SetStrokePen(CWPFOnRender* a, uint color, double thickness, CGDashStyle.CGDashKind dashstyle)
    {
        PenHandleSlot* p = (PenHandleSlot*)((byte*)a + 12);
        SetPenHandle(p, new Pen(CreateSolidColorBrush(color), thickness));
        switch (dashstyle)
        {
            case CGDashStyle.CGDashKind.Dot: {
                GetPen(p).DashStyle = DashStyles.Dot;
                break;
            }
            case CGDashStyle.CGDashKind.Dash: {
                GetPen(p).DashStyle = DashStyles.Dash;
                break;
            }
            case CGDashStyle.CGDashKind.DashDot: {
                GetPen(p).DashStyle = DashStyles.DashDot;
                break;
            }
            case CGDashStyle.CGDashKind.DashDotDot: {
                GetPen(p).DashStyle = DashStyles.DashDotDot;
                return;
            }
            default: return;
        }
    }

    internal static unsafe void SetFillBrush(CWPFOnRender* a, CGColor.ColorKind color)
    {
        // Offset 16 is the fill brush slot. DrawTextAt also uses it as the text brush.
        SetBrushHandle((GcHandleSlot*)((byte*)a + 16), allebex.CGHelper.GetCGColor((allebex.CGColor)color));
    }

    internal static unsafe void SetFillBrush(CWPFOnRender* a, uint color)
    {
        SetBrushHandle((GcHandleSlot*)((byte*)a + 16), CreateSolidColorBrush(color));
    }

    /// <summary>
    /// Draws with the pen last set by SetStrokePen, on the drawing context at offset 4.
    /// </summary>
    internal static unsafe void DrawLineSegment(CWPFOnRender* a, CWPFPoint* point0, CWPFPoint* point1)
    {
        DrawingContext dc = GetDrawingContext((DrawingHandleSlot*)((byte*)a + 4));
        // A CWPFPoint holds x as a double at 0 and y as a double at 8.
        Point end = new Point(*(double*)point1, *(double*)((byte*)point1 + 8));
        Point start = new Point(*(double*)point0, *(double*)((byte*)point0 + 8));
        Pen pen = ReadPen((PenHandleSlot*)((byte*)a + 12));
        dc.DrawLine(pen, start, end);
    }

    internal static unsafe void DrawTextAt(CWPFOnRender* a, NativeAtl.NativeString* text, CWPFPoint* origin, double fontsize, CGTextAlignment.AlignmentMode align)
    {
        // A font size of zero draws nothing.
        if(fontsize == 0d)
            return;

        Typeface tf = allebex.CGHelper.GetCGTypeFace();
        var brush = GetBrushFromHandle((GcHandleSlot*)((byte*)a + 16));
        // The native string is copied into a managed string and passed through GetCachedString
        // before formatting.
        FormattedText ft = allebex.CGHelper.GetFormattedText(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)text))), brush, tf, fontsize);
        // Left is the FormattedText default. The cast requires AlignmentMode values to equal the
        // matching TextAlignment values.
        if (align != CGTextAlignment.AlignmentMode.Left)
        {
            ft.TextAlignment = (TextAlignment)align;
        }

        DrawingContext dc = GetDrawingContext((DrawingHandleSlot*)((byte*)a + 4));
        Point position = new Point(*(double*)origin, *(double*)((byte*)origin + 8));
        dc.DrawText(ft, position);
    }

    internal static unsafe void PushRectClip(CWPFOnRender* a, CWPFRect* rect)
    {
        // A CWPFRect holds left at 0, top at 8, right at 16 and bottom at 24, all doubles.
        double top = *(double*)((byte*)rect + 8);
        double left = *(double*)rect;
        double right = *(double*)((byte*)rect + 16);
        double bottom = *(double*)((byte*)rect + 24);

        // Edges become a size: left 10, top 20, right 110, bottom 70 give Rect(10, 20, 100, 50).
        // If right is less than left, or bottom less than top, the size is negative and Rect
        // throws ArgumentException.
        Rect clipRect = new Rect(left, top, right - left, bottom - top);

        RectangleGeometry geometry = new RectangleGeometry(clipRect);
        DrawingContext dc = GetDrawingContext((DrawingHandleSlot*)((byte*)a + 4));
        // Every push must be matched by one PopClip on the same context.
        dc.PushClip(geometry);
    }

    internal static unsafe void PopClip(CWPFOnRender* a)
    {
        DrawingContext dc = GetDrawingContext((DrawingHandleSlot*)((byte*)a + 4));
        // Pop undoes the most recent push of any kind, not only clips.
        dc.Pop();
    }

    // CWPFXceedCancelRoutedEvent
    internal static unsafe void SetCancelFlag(CWPFXceedCancelRoutedEvent* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        // This works only during dispatch of an Xceed cancel event; other args give null and the
        // assignment throws.
        Xceed.Wpf.DataGrid.CancelRoutedEventArgs args = GetEventArgs((EventArgsHandle*)((byte*)a + 4)) as Xceed.Wpf.DataGrid.CancelRoutedEventArgs;
        args.Cancel = value;
    }

    /// <summary>
    /// A cell fills row and col. A whole row fills row and sets col to -1. Any other source returns
    /// false and leaves both untouched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetClickedRowAndColumn(CWPFXceedCancelRoutedEvent* a, CWPFMatrixBase* matrix, int* row, int* col)
    {
        Xceed.Wpf.DataGrid.CancelRoutedEventArgs args = GetEventArgs((EventArgsHandle*)((byte*)a + 4)) as Xceed.Wpf.DataGrid.CancelRoutedEventArgs;
        Xceed.Wpf.DataGrid.Cell cell = args.OriginalSource as Xceed.Wpf.DataGrid.Cell;
        if (cell != null)
        {
            return DoGetClickRowAndCol(cell, matrix, row, col);
        }
 
        Xceed.Wpf.DataGrid.Row _row = args.OriginalSource as Xceed.Wpf.DataGrid.Row;
        if (_row != null)
        {
            *col = -1;
            return DoGetClickRow(_row, matrix, row);
        }

        return false;
    }

    internal static unsafe void ThrowDataGridValidation(CWPFXceedCancelRoutedEvent* a, NativeAtl.NativeString* text)
    {
        // The exception type is looked up by name in the Xceed assembly and built through its
        // public constructor taking one string.
        Type type = typeof(Xceed.Wpf.DataGrid.Row).Assembly.GetType("Xceed.Wpf.DataGrid.DataGridValidationException");
        System.Type[] args_type = {typeof(string)};
        ConstructorInfo cinfo = type.GetConstructor(System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public, (System.Reflection.Binder)null, args_type, (ParameterModifier[])null);
        object[] args = {ConvertToCachedString(GetNativeStringChars((NativeAtl.NativeString2*)text))};
        Xceed.Wpf.DataGrid.DataGridException ex = cinfo.Invoke(args) as Xceed.Wpf.DataGrid.DataGridException;
        *(sbyte*)((byte*)a + 8) = 1;
        throw ex;
    }

    /// <summary>
    /// Sets one cell of the insertion row during the initializing event.
    /// </summary>
    internal static unsafe void SetInsertionRowContent(CWPFXceedInitializingInsertionRowEvent* a, int index, NativeAtl.NativeString* value)
    {
        Xceed.Wpf.DataGrid.InitializingInsertionRowEventArgs args = GetEventArgs((EventArgsHandle*)((byte*)a + 4)) as Xceed.Wpf.DataGrid.InitializingInsertionRowEventArgs;
        DoSetInsertionRowContent(args.InsertionRow, index, value);
    }

    // CWPFXceedDataGridItemEvent
    internal static unsafe int GetItemIndex(CWPFXceedDataGridItemEvent* a)
    {
        Xceed.Wpf.DataGrid.DataGridItemEventArgs args = GetEventArgs((EventArgsHandle*)((byte*)a + 4)) as Xceed.Wpf.DataGrid.DataGridItemEventArgs;
        Xceed.Wpf.DataGrid.DataGridCollectionViewBase collectionView = args.CollectionView;
        object item = args.Item;
        // With a source IList, the index is counted in the source collection; otherwise it is the
        // position in the view. The two differ when the view is sorted or filtered. Both give -1
        // if the item is not found.
        IList iList = collectionView.SourceCollection as System.Collections.IList;
        if (iList != null)
        {
            return iList.IndexOf(item);
        }

        return collectionView.IndexOf(item);
    }

    // CWPFNavigatingCancelEvent
    internal static unsafe void SetNavigatingCancel(CWPFNavigatingCancelEvent* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        NavigatingCancelEventArgs args = GetEventArgs((EventArgsHandle*)((byte*)a + 4)) as NavigatingCancelEventArgs;
        args.Cancel = value;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Brush GetBrushFromHandle(GcHandleSlot* a)
    {
        // The slot is 4 bytes, so the handle value must fit in 32 bits. A zero slot cannot be
        // converted to a GCHandle and throws InvalidOperationException.
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        // A null target returns null. A target of another type throws InvalidCastException.
        return (System.Windows.Media.Brush)value;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe GcHandleSlot* SetBrushHandle(GcHandleSlot* a, Brush t)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        // The handle stays the same; only its target changes, and the old brush becomes
        // collectable.
        gcHandle.Target = t;
        return a;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeBrushHandle(GcHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        // The slot is zeroed after Free, so any later use of it throws instead of reaching a freed
        // handle.
        gcHandle.Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// The new handle targets the same brush object, not a copy. Each slot must later be freed on
    /// its own.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe GcHandleSlot* CopyBrushHandle(GcHandleSlot* a, GcHandleSlot* r)
    {
        global::System.IntPtr pv_ = new global::System.IntPtr(*(int*)r);
        global::System.IntPtr pv;
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv_);
        pv = ((global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(gcHandle.Target));
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    [global::System.Security.SecuritySafeCritical]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe GcHandleSlot* AllocBrushHandle(GcHandleSlot* a)
    {
        // A normal handle with a null target. Getters return null until a Set call.
        global::System.IntPtr pv = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe Pen GetPen(PenHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (System.Windows.Media.Pen)value;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe Pen ReadPen(PenHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (System.Windows.Media.Pen)value;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe PenHandleSlot* SetPenHandle(PenHandleSlot* a, Pen t)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Target = t;
        return a;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreePenHandle(PenHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Free();
        *(int*)a = 0;
    }

    [global::System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe PenHandleSlot* CopyPenHandle(PenHandleSlot* a, PenHandleSlot* r)
    {
        global::System.IntPtr pv_ = new global::System.IntPtr(*(int*)r);
        global::System.IntPtr pv;
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv_);
        pv = ((global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(gcHandle.Target));
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe PenHandleSlot* AllocPenHandle(PenHandleSlot* a)
    {
        global::System.IntPtr pv = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe DrawingContext GetDrawingContext(DrawingHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (System.Windows.Media.DrawingContext)value;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeDrawingHandle(DrawingHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Free();
        *(int*)a = 0;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe DrawingHandleSlot* AllocDrawingHandle(DrawingHandleSlot* a)
    {
        global::System.IntPtr pv = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe global::System.Windows.Controls.DataGridRowEditEndingEventArgs GetRowEditEndingArgs(RowEditHandle* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (global::System.Windows.Controls.DataGridRowEditEndingEventArgs)value;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeRowEditHandle(RowEditHandle* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Free();
        *(int*)a = 0;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe RowEditHandle* AllocRowEditHandle(RowEditHandle* a)
    {
        global::System.IntPtr pv = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    /// <summary>
    /// All the event accessors above read this slot at offset 4 of their event.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe global::System.EventArgs GetEventArgs(EventArgsHandle* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (global::System.EventArgs)value;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeEventArgsHandle(EventArgsHandle* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Free();
        *(int*)a = 0;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe EventArgsHandle* AllocEventArgsHandle(EventArgsHandle* a)
    {
        global::System.IntPtr pv = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    /// <summary>
    /// The binders' OnEvent: while DispatchNativeEvent runs the native sink, the event's args slot at offset 4
    /// holds a handle to args, so the readers (GetEventArgs, GetDrawingContext) see them and the sink's answers
    /// (Handled, Cancel, Effects, Result, ...) land in args. The slot then gets its old value back.
    /// </summary>
    internal static unsafe void DispatchEvent(void* a, object args)
    {
        // The old slot value is saved so a nested dispatch on the same sink gives the outer args
        // back when it ends.
        int saved = *(int*)((byte*)a + 4);
        // A normal handle keeps args alive for the whole native call.
        global::System.Runtime.InteropServices.GCHandle gcHandle = global::System.Runtime.InteropServices.GCHandle.Alloc(args);
        *(int*)((byte*)a + 4) = (int)((global::System.IntPtr)gcHandle).ToPointer();
        try
        {
            DispatchNativeEvent((CWPFEvent*)a);
        }
        finally
        {
            // This also runs when the sink throws, as ThrowDataGridValidation does, so the handle
            // is never left allocated.
            gcHandle.Free();
            *(int*)((byte*)a + 4) = saved;
        }
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.List<System.Tuple<System.Windows.RoutedEvent, System.Delegate, System.Windows.UIElement>> GetRoutedEventHandlers(RoutedEventHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (System.Collections.Generic.List<System.Tuple<System.Windows.RoutedEvent, System.Delegate, System.Windows.UIElement>>)value;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe RoutedEventHandleSlot* SetRoutedEventHandlers(RoutedEventHandleSlot* a, System.Collections.Generic.List<System.Tuple<System.Windows.RoutedEvent, System.Delegate, System.Windows.UIElement>> t)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Target = t;
        return a;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeRoutedEventHandlers(RoutedEventHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Free();
        *(int*)a = 0;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe RoutedEventHandleSlot* AllocRoutedEventHandlers(RoutedEventHandleSlot* a)
    {
        global::System.IntPtr pv = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    internal static unsafe void ClearBuffer(StdVectorPtr* a)
    {
        TidyVector(a);
    }

    internal static unsafe void InitRange(StdVectorRowRef* a, DoublePair* _First, DoublePair* _Last)
    {
    }

    internal static unsafe void InitVoidRange(StdVectorPtr* a, void** _First, void** _Last)
    {
    }

    internal static unsafe double GetOldDoubleValue(DoubleChangedHandleSlot* a)
    {
        object args = GetEventArgs((EventArgsHandle*)((byte*)a + 4));
        // Args of another type give null here, and reading OldValue then throws.
        return (args as System.Windows.RoutedPropertyChangedEventArgs<double>).OldValue;
    }

    internal static unsafe double GetNewDoubleValue(DoubleChangedHandleSlot* a)
    {
        object args = GetEventArgs((EventArgsHandle*)((byte*)a + 4));
        return (args as System.Windows.RoutedPropertyChangedEventArgs<double>).NewValue;
    }

    internal static unsafe int GetOldIntValue(IntChangedHandleSlot* a)
    {
        object args = GetEventArgs((EventArgsHandle*)((byte*)a + 4));
        // The int variants follow the same rule for RoutedPropertyChangedEventArgs<int>.
        return (args as System.Windows.RoutedPropertyChangedEventArgs<int>).OldValue;
    }

    internal static unsafe int GetNewIntValue(IntChangedHandleSlot* a)
    {
        object args = GetEventArgs((EventArgsHandle*)((byte*)a + 4));
        return (args as System.Windows.RoutedPropertyChangedEventArgs<int>).NewValue;
    }

    internal static unsafe uint GrowCapacity16(StdVectorRowRef* a, uint _Newsize)
    {
        // Elements are 16 bytes, so capacity is (end-of-storage at 8 minus first at 0) >> 4.
        // 268435455 is the largest count whose byte size fits in 32 bits.
        uint capacity = (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 4);
        // When adding half again would pass the maximum, the maximum is returned instead.
        if((uint)(268435455u - (capacity >> 1)) < capacity)
            return 268435455u;
 
        // Growth is 1.5 times, but never below the requested size: capacity 10 gives 15, or 20 if
        // _Newsize is 20.
        uint growth = capacity + (capacity >> 1);
        return (growth < _Newsize) ? _Newsize : growth;
    }

    internal static unsafe DoublePair* AllocateElements16(StdVectorDoublePairs* a, uint _Count)
    {
        if(_Count > 268435455u)
            ThrowBadAlloc();

        // This cannot overflow after the check: 268435455 * 16 is 4294967280.
        uint byteCount = _Count*16u;
        // Blocks of 4096 bytes or more go to the aligned allocator. A count of zero gives null
        // without allocating.
        return (DoublePair*)((byteCount >= 4096u) ? AllocateAligned(byteCount) : ((byteCount == 0u) ? null : (@new(byteCount))));
    }

    internal static unsafe uint GrowCapacity4(StdVectorPtr* a, uint _Newsize)
    {
        // The same rule for 4-byte pointer elements; the maximum is 1073741823.
        uint capacity = (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
        if((uint)(1073741823u - (capacity >> 1)) < capacity)
            return 1073741823u;

        uint growth = capacity + (capacity >> 1);
        return (growth < _Newsize) ? _Newsize : growth;
    }

    internal static unsafe void** AllocatePointerArray(StdVectorPointers* a, uint _Count)
    {
        if(_Count > 1073741823u)
            ThrowBadAlloc();

        uint byteCount = _Count << 2;
        return (void**)((byteCount >= 4096u) ? AllocateAligned(byteCount) : ((byteCount == 0u) ? null : (@new(byteCount))));
    }

    internal static unsafe void** CopyPointerRange(void** _First, void** _Last, void** _Dest, StdVectorPointers* _Al)
    {
        // memmove allows the source and destination to overlap.
        int byteCount = (int)((int)_Last - (int)_First);
        memmove(_Dest, _First, (uint)byteCount);
        // Returns the end of the copied range: 3 pointers (12 bytes) give _Dest + 12.
        return (void**)((byteCount >> 2)*4 + (int)_Dest);
    }

    internal static unsafe void DisposeVector(StdVectorVoid* a)
    {
    }

    internal static unsafe int GetElementCount(CWPFMatrixBase* a)
    {
        // The row pointers run from offset 4 to offset 8, so 12 bytes between them means 3 rows.
        return *(int*)((byte*)a + 8) - *(int*)((byte*)a + 4) >> 2;
    }

    internal static unsafe int GetColumnCount(CWPFMatrixBase* a)
    {
        return GetRowMatrix((HandleSlot*)((byte*)a + 16)).Columns();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(CWPFMatrixBase* a)
    {
        return *(int*)((byte*)a + 4) == *(int*)((byte*)a + 8);
    }

    internal static unsafe void ClearOrDetach(CWPFMatrixBase* a)
    {
        HandleSlot* matrixSlot = (HandleSlot*)((byte*)a + 16);
        // A detached rows object is already empty, so only the native rows are deleted.
        if (GetRowMatrix(matrixSlot).m_Detached) {
            ClearDetached(a);
        } else {
            GetRowMatrix(matrixSlot).Clear();
            VirtualRowRefHandleSlot* virtualSlot = (VirtualRowRefHandleSlot*)((byte*)a + 20);
            // The virtual rows exist only after EnsureRowCount or GetRowsList has created them.
            if (TryGetVirtualRowRef(virtualSlot) != null) {
                GetVirtualRowRef(virtualSlot).Clear();
            }
        }
    }

    internal static unsafe void AddStrings(CWPFMatrixBase* a, NativeAtl.NativeString* strs, int count)
    {
        // Strings beyond the column count are ignored. Missing ones leave empty strings.
        NativeAtl.NativeString* strs2 = BuildRow(a, GetRowMatrix((HandleSlot*)((byte*)a + 16)).Columns(), strs, count);
        AddRow(a, strs2);
    }

    internal static unsafe void AddStrings(CWPFMatrixBase* a, ColumnIndexVector* strs)
    {
        NativeAtl.NativeString* strs2 = BuildRow(a, GetRowMatrix((HandleSlot*)((byte*)a + 16)).Columns(), strs);
        AddRow(a, strs2);
    }

    internal static unsafe void AddStringRanges(CWPFMatrixBase* a, StdStringRangeList* vstrs)
    {
        // The range list holds first at 0 and last at 4. Each element is 12 bytes.
        ColumnIndexVector* first = (ColumnIndexVector*)*(int*)vstrs;
        ColumnIndexVector* last = (ColumnIndexVector*)*(int*)((byte*)vstrs + 4);
        if (first != last) {
            do {
                AddStrings(a, first);
                first = (ColumnIndexVector*)((byte*)first + 12);
            } while (first != last);
        }
    }

    internal static unsafe void AddRow(CWPFMatrixBase* a, sbyte** strs)
    {
        NativeAtl.NativeString* strs2 = BuildRow(a, GetRowMatrix((HandleSlot*)((byte*)a + 16)).Columns(), strs);
        AddRow(a, strs2);
    }

    /// <summary>
    /// The row leaves the shown rows and the native rows, and its strings are released; the removed
    /// row reads null from then on, as after ClearItems.
    /// </summary>
    internal static unsafe void RemoveRowAt(CWPFMatrixBase* a, int row)
    {
        // The row reference is cleared before removal, so the removed row reads null.
        CWPFMatrixRef rows = GetRowMatrix((HandleSlot*)((byte*)a + 16));
        rows[row].m_Row = null;
        rows.RemoveAt(row);
        NativeAtl.NativeString** first = *(NativeAtl.NativeString***)((byte*)a + 4) + row;
        // Flags 3 release the strings and free the array.
        DeleteRow(*first, 3u);
        *(NativeAtl.NativeString***)((byte*)a + 8) = CopyRangeForward(first + 1, *(NativeAtl.NativeString***)((byte*)a + 8), first);
    }

    internal static unsafe CWPFMatrixRow* GetRowAt(CWPFMatrixBase* a, CWPFMatrixRow* b, int row)
    {
        // row is not range-checked; it must lie in [0, GetElementCount).
        InitializeMatrixRow(b, a, row);
        return b;
    }

    internal static unsafe CWPFMatrixRow* GetRowRef(CWPFMatrixBase* a, CWPFMatrixRow* b, int row)
    {
        InitializeMatrixRow(b, a, row);
        return b;
    }

    internal static unsafe int FindColumnIndex(CWPFMatrixBase* a, sbyte* value, int col)
    {
        return IndexOfValue((StdStringIndex*)((byte*)a + 4), value, col);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryRemoveRow(CWPFMatrixBase* a, sbyte* key, int col)
    {
        StdStringIndex* b = (StdStringIndex*)((byte*)a + 4);
        // The match is the first row whose column col equals key.
        int row = IndexOfValue(b, key, col);
        if (row < 0) {
            return false;
        }
        StdIndexVector* right = (StdIndexVector*)b;
        // The match must also fall below the current row count before anything is removed.
        if (row >= *(int*)((byte*)right + 4) - *(int*)right >> 2) {
            return false;
        }
        RemoveRowAt(a, row);
        return true;
    }

    internal static unsafe void SortAll(NativeFormatter* a)
    {
        TidyTreeNodes((StdTreeNode*)a);
    }

    internal static unsafe void SortRows(CWPFMatrixBase* a, NativeFormatter* less, [MarshalAs(UnmanagedType.U1)] bool stable)
    {
        // Rows that are already detached are sorted in place and stay detached.
        if (GetRowMatrix((HandleSlot*)((byte*)a + 16)).m_Detached) {
            SortIndex((StdStringIndex*)((byte*)a + 4), less, stable);
            return;
        }
        // The shown rows are cleared before the sort and refilled in the new order afterwards.
        SortIndex(DetachRows(a), less, stable);
        ReattachRows(a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGreaterName(k.__l4.DescendingRangeComparer* c, NativeAtl.NativeString** a, NativeAtl.NativeString** b)
    {
        // The comparer's first int is the column index, and a row's strings are 4 bytes apart.
        // _stricmp compares without regard to ASCII case.
        sbyte* bChars = GetNativeStringChars((NativeAtl.NativeString2*)(*(int*)c * 4 + *(int*)b));
        return _stricmp(GetNativeStringChars((NativeAtl.NativeString2*)(*(int*)c * 4 + *(int*)a)), bChars) > 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessName(k.__l5.AscendingRangeComparer* c, NativeAtl.NativeString** a, NativeAtl.NativeString** b)
    {
        sbyte* bChars = GetNativeStringChars((NativeAtl.NativeString2*)(*(int*)c * 4 + *(int*)b));
        return _stricmp(GetNativeStringChars((NativeAtl.NativeString2*)(*(int*)c * 4 + *(int*)a)), bChars) < 0;
    }

    internal static unsafe StdStringIndex* DetachRows(CWPFMatrixBase* a)
    {
        HandleSlot* rowMatrixSlot = (HandleSlot*)((byte*)a + 16);
        // The flag is set first, so AddRow stops feeding the shown rows while they are cleared and
        // sorted.
        GetRowMatrix(rowMatrixSlot).m_Detached = true;
        GetRowMatrix(rowMatrixSlot).Clear();
        return (StdStringIndex*)((byte*)a + 4);
    }

    internal static unsafe void EnsureRowCount(CWPFMatrixBase* a, int count)
    {
        VirtualRowRefHandleSlot* virtualRowsSlot = (VirtualRowRefHandleSlot*)((byte*)a + 20);
        // The virtual rows are created on first use around the same rows object.
        if (TryGetVirtualRowRef(virtualRowsSlot) == null) {
            SetVirtualRowRef(virtualRowsSlot, new CWPFVirtualMatrixRef(GetMatrixRef((HandleSlot*)((byte*)a + 16))));
        }
        GetVirtualRowRef(virtualRowsSlot).Count = count;
    }

    internal static unsafe void NotifyRowIndex(CWPFMatrixBase* a, int index)
    {
    }

    internal static unsafe CWPFMatrixRef GetRowsRef(CWPFMatrixBase* a)
    {
        return GetMatrixRef((HandleSlot*)((byte*)a + 16));
    }

    internal static unsafe IEnumerable GetRowsEnumerable(CWPFMatrixBase* a)
    {
        return GetMatrixRef((HandleSlot*)((byte*)a + 16));
    }

    internal static unsafe IList GetRowsList(CWPFMatrixBase* a)
    {
        VirtualRowRefHandleSlot* virtualRowsSlot = (VirtualRowRefHandleSlot*)((byte*)a + 20);
        if (TryGetVirtualRowRef(virtualRowsSlot) == null) {
            SetVirtualRowRef(virtualRowsSlot, new CWPFVirtualMatrixRef(GetMatrixRef((HandleSlot*)((byte*)a + 16))));
        }
        return TryGetVirtualRowRef(virtualRowsSlot);
    }

    internal static unsafe int IndexOfRowRef(CWPFMatrixBase* a, CWPFMatrixRowRef rowref)
    {
        CWPFMatrixRef rows = GetMatrixRef((HandleSlot*)((byte*)a + 16));
        // Returns -1 while there is no rows object.
        if (!(rows == null)) {
            return rows.IndexOf(rowref);
        }
        return -1;
    }

    internal static unsafe CWPFMatrixRowRef GetRowRefAt(CWPFMatrixBase* a, int row)
    {
        CWPFMatrixRef rows = GetMatrixRef((HandleSlot*)((byte*)a + 16));
        // An out-of-range row gives null, not an exception.
        if (row >= 0 && row < rows.Count) {
            return rows[row];
        }
        return null;
    }

    // CWPFSelector
    internal static unsafe void DoSetMember(CWPFSelector* el, CWPFMatrixBase* vec, NativeAtl.NativeString* key, int col)
    {
        // If no row matches, the selected index becomes -1.
        SetSelectedIndex(el, IndexOfValue((StdStringIndex*)((byte*)vec + 4), GetNativeStringChars((NativeAtl.NativeString2*)key), col));
    }

    internal static unsafe void ResetMatrixBase(MatrixBaseHandle* a)
    {
        DestroyMatrixBase((CWPFMatrixBase*)a);
    }

    internal static unsafe void SortTreeRange(StdTreeRoot* a)
    {
        TidyTree((StdTreeBase*)a, (TreeNodeAllocator*)a);
    }

    internal static unsafe void SortTreeAll(StdTreeNode* a)
    {
        TidyTreeNodes(a);
    }

    internal static unsafe void ClearTree(KeyComparer* a)
    {
        // The walk starts at the link held at offset 4 of the head. The byte at 13 marks the head
        // node, which ends the walk.
        StdTreeLink* head = (StdTreeLink*)*(int*)a;
        StdTreeLink* node = (StdTreeLink*)*(int*)((byte*)head + 4);
        if (*(sbyte*)((byte*)node + 13) == 0) {
            do {
                // The subtree at offset 8 is destroyed whole, then the walk moves on through the
                // link at 0, so only one side recurses.
                DestroyTree((StdTreeBase*)a, (TreeNodeAllocator*)a, (StdTreeLink*)*(int*)((byte*)node + 8));
                StdTreeLink* erased = node;
                node = (StdTreeLink*)*(int*)node;
                DestroyNode((TreeNodeAllocator*)a, erased);
            } while (*(sbyte*)((byte*)node + 13) == 0);
        }
        *(int*)((byte*)head + 4) = (int)head;
        *(int*)head = (int)head;
        *(int*)((byte*)head + 8) = (int)head;
        *(int*)((byte*)a + 4) = 0;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe CWPFVirtualMatrixRef GetVirtualRowRef(VirtualRowRefHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (CWPFVirtualMatrixRef)value;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe CWPFVirtualMatrixRef TryGetVirtualRowRef(VirtualRowRefHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (CWPFVirtualMatrixRef)value;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe VirtualRowRefHandleSlot* SetVirtualRowRef(VirtualRowRefHandleSlot* a, CWPFVirtualMatrixRef t)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Target = t;
        return a;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeVirtualRowRef(VirtualRowRefHandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Free();
        *(int*)a = 0;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe VirtualRowRefHandleSlot* AllocVirtualRowRef(VirtualRowRefHandleSlot* a)
    {
        global::System.IntPtr pv = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)a = (int)pv.ToPointer();
        return a;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe CWPFMatrixRef GetRowMatrix(HandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (global::CWPFMatrixRef)value;
    }

    [global::System.Security.SecuritySafeCritical]
    internal static unsafe CWPFMatrixRef GetMatrixRef(HandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        object value = gcHandle.Target;
        return (global::CWPFMatrixRef)value;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Security.SecurityCritical]
    internal static unsafe HandleSlot* SetMatrixRef(HandleSlot* a, CWPFMatrixRef t)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Target = t;
        return a;
    }

    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeMatrixRef(HandleSlot* a)
    {
        global::System.IntPtr pv = new global::System.IntPtr(*(int*)a);
        global::System.Runtime.InteropServices.GCHandle gcHandle = ((global::System.Runtime.InteropServices.GCHandle)pv);
        gcHandle.Free();
        *(int*)a = 0;
    }
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int _stricmp(sbyte* string1, sbyte* string2);

    [DllImport("cgwpfcpp.dll", EntryPoint = "AfxGetStringManager", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* AfxGetStringManager();

    /// <summary>
    /// Destroys a std::function: its callable (the impl pointer at 36) deletes itself through
    /// vtable slot 4, and frees its memory unless it lives inside the function object.
    /// </summary>
    internal static unsafe void TidyTreeNodes(StdTreeNode* a)
    {
        // The pointer is cleared after the call, so a second tidy does nothing.
        void* impl = *(void**)((byte*)a + 36);
        if (impl != null)
        {
            ((delegate* unmanaged[Thiscall]<void*, byte, void>)(*(void***)impl)[4])(impl, (byte)(impl != a ? 1 : 0));
            *(void**)((byte*)a + 36) = null;
        }
    }

    /// <summary>
    /// Frees the tree's nodes and its head.
    /// </summary>
    internal static unsafe void TidyTree(StdTreeBase* a, TreeNodeAllocator* allocator)
    {
        StdTreeLink* head = *(StdTreeLink**)a;
        DestroyTree(a, allocator, *(StdTreeLink**)((byte*)head + 4));
        // The head node is 24 bytes.
        delete(head, 24u);
    }

    /// <summary>
    /// A new row is an array of columns strings, each an empty string (the string manager's nil
    /// data, vtable slot 3) until the first count of strs are assigned to it. As with new[], the
    /// count stands in the word before the array.
    /// </summary>
    internal static unsafe NativeAtl.NativeString* BuildRow(CWPFMatrixBase* a, int columns, NativeAtl.NativeString* strs, int count)
    {
        // One word more than the columns holds the count. For 3 columns, 16 bytes hold 3 and then
        // three string slots.
        int* block = (int*)@new((uint)(columns + 1) * 4u);
        *block = columns;
        NativeAtl.NativeString* row = (NativeAtl.NativeString*)(block + 1);
        void* manager = AfxGetStringManager();
        for (int col = 0; col < columns; col++)
        {
            *(sbyte**)(row + col) = (sbyte*)((int*)((delegate* unmanaged[Thiscall]<void*, void*>)(*(void***)manager)[3])(manager) + 4);
            if (col < count)
            {
                AssignNativeString(row + col, strs + col);
            }
        }
        return row;
    }

    internal static unsafe NativeAtl.NativeString* BuildRow(CWPFMatrixBase* a, int columns, ColumnIndexVector* strs)
    {
        // The vector holds first at 0 and last at 4, so count is the byte span / 4.
        return BuildRow(a, columns, (NativeAtl.NativeString*)*(int*)strs, *(int*)((byte*)strs + 4) - *(int*)strs >> 2);
    }

    /// <summary>
    /// The strings are taken up to the first null pointer.
    /// </summary>
    internal static unsafe NativeAtl.NativeString* BuildRow(CWPFMatrixBase* a, int columns, sbyte** strs)
    {
        NativeAtl.NativeString* row = BuildRow(a, columns, null, 0);
        // The copy stops at the column count or at the first null, whichever comes first.
        for (int col = 0; col < columns && strs[col] != null; col++)
        {
            AssignNativeString(row + col, strs[col]);
        }
        return row;
    }

    /// <summary>
    /// Deletes a row made by BuildRow: its strings are released and, with bit 0 of flags, the
    /// array is freed.
    /// </summary>
    internal static unsafe void DeleteRow(NativeAtl.NativeString* row, uint flags)
    {
        // The count word sits just before the first string.
        int* block = (int*)row - 1;
        for (int col = 0; col < *block; col++)
        {
            ReleaseNativeObject(row + col);
        }
        if ((flags & 1u) != 0u)
        {
            delete(block);
        }
    }

    /// <summary>
    /// The row is appended to the native rows and, unless the rows object is detached, shown.
    /// </summary>
    internal static unsafe void AddRow(CWPFMatrixBase* a, NativeAtl.NativeString* strs)
    {
        // The pointer is appended to the native rows first, so the row exists there before the
        // shown rows hear of it.
        PushBackPointer((byte*)a + 4, &strs);
        CWPFMatrixRef rows = GetRowMatrix((HandleSlot*)((byte*)a + 16));
        if (!rows.m_Detached)
        {
            rows.Add(new CWPFMatrixRowRef(strs));
        }
    }

    /// <summary>
    /// A matrix row refers to the strings of the row.
    /// </summary>
    internal static unsafe void InitializeMatrixRow(CWPFMatrixRow* b, CWPFMatrixBase* a, int row)
    {
        *(int*)b = *(int*)(*(int*)((byte*)a + 4) + row * 4);
    }

    internal static unsafe int IndexOfValue(StdStringIndex* a, sbyte* value, int col)
    {
        // This is a linear search in row order. col must be below the row's column count.
        for (int index = 0; index < *(int*)((byte*)a + 4) - *(int*)a >> 2; index++)
        {
            if (CompareNativeStrings((NativeAtl.NativeString*)*(int*)(*(int*)a + index * 4) + col, value) == 0)
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Deletes the native rows; the buffer stays.
    /// </summary>
    internal static unsafe void ClearDetached(CWPFMatrixBase* a)
    {
        // The pointers advance 4 bytes at a time. After the loop the end is set back to the start,
        // and the capacity stays.
        for (int row = *(int*)((byte*)a + 4); row != *(int*)((byte*)a + 8); row += 4)
        {
            DeleteRow((NativeAtl.NativeString*)*(int*)row, 3u);
        }
        *(int*)((byte*)a + 8) = *(int*)((byte*)a + 4);
    }

    /// <summary>
    /// Fills the rows object from the native rows again after DetachRows and attaches it.
    /// </summary>
    internal static unsafe void ReattachRows(CWPFMatrixBase* a)
    {
        CWPFMatrixRef rows = GetRowMatrix((HandleSlot*)((byte*)a + 16));
        rows.m_Detached = false;
        // Row references are added in the order of the native rows.
        for (int row = *(int*)((byte*)a + 4); row != *(int*)((byte*)a + 8); row += 4)
        {
            rows.Add(new CWPFMatrixRowRef((NativeAtl.NativeString*)*(int*)row));
        }
    }

    /// <summary>
    /// The managed steps of the native matrix's constructor, which the host calls when it creates a
    /// matrix: the rows object of columns columns goes into a new handle at 16, and the virtual rows
    /// get their handle at 20.
    /// </summary>
    internal static unsafe void ConstructMatrixBase(CWPFMatrixBase* a, int columns)
    {
        // The rows object gets a back-pointer to this matrix.
        SetMatrixRef(CreateHandleSlot((HandleSlot*)((byte*)a + 16)), new CWPFMatrixRef(a, columns));
        // The virtual rows handle starts with a null target.
        AllocVirtualRowRef((VirtualRowRefHandleSlot*)((byte*)a + 20));
    }

    /// <summary>
    /// The rows object stops reporting changes, then the rows are deleted and their buffer freed.
    /// </summary>
    internal static unsafe void DestroyMatrixBase(CWPFMatrixBase* a)
    {
        // m_Destructing is set before the rows are cleared.
        GetRowMatrix((HandleSlot*)((byte*)a + 16)).m_Destructing = true;
        ClearOrDetach(a);
        // After this, the row buffer at offset 4 is released.
        TidyVector((byte*)a + 4);
    }

    /// <summary>
    /// Sorts the row pointers with less by the merge sort, which keeps equal rows in their order and
    /// so also serves a sort that need not.
    /// </summary>
    internal static unsafe void SortIndex(StdStringIndex* a, NativeFormatter* less, [MarshalAs(UnmanagedType.U1)] bool stable)
    {
        NativeAtl.NativeString** first = *(NativeAtl.NativeString***)a;
        int count = (int)(*(NativeAtl.NativeString***)((byte*)a + 4) - first);
        // The merge buffer holds half the pointers, rounded up: 7 rows need 4.
        int capacity = count - count / 2;
        NativeAtl.NativeString** buffer = (NativeAtl.NativeString**)@new((uint)capacity * 4u);
        LessPredicate predicate;
        predicate.m_Fn = less;
        MergeSortRecursive(first, first + count, count, buffer, capacity, predicate);
        delete(buffer);
    }

    /// <summary>
    /// While the row takes its initial content, the grid's cell validation lets every cell pass.
    /// </summary>
    internal static unsafe void DoSetInsertionRowContent(Xceed.Wpf.DataGrid.InsertionRow row, int index, NativeAtl.NativeString* value)
    {
        allebex.CGLXceedDataGrid grid = allebex.CGHelper.FindParent<allebex.CGLXceedDataGrid>(row);
        if (grid != null)
        {
            // The flag is reset in finally, even when setting the cell throws.
            grid.AusnahmeFuerInitializingInsertionRow = true;
        }
        try
        {
            row.Cells[index].Content = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
        }
        finally
        {
            if (grid != null)
            {
                grid.AusnahmeFuerInitializingInsertionRow = false;
            }
        }
    }
    /// <summary>
    /// Native export taking the matrix and a row index.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFMatrixBase_RequestRows", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void RequestRows(CWPFMatrixBase* a, int index);
}
