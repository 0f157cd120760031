/*
 * Bridges native structs and managed WPF and ADO.NET objects. Each handle struct keeps a 32-bit
 * GCHandle value in its first four bytes: an Alloc helper creates an empty handle, Set and Get
 * replace or read its target, and Free releases it and zeroes the slot. The column-binding helpers
 * add or remove style setters that bind a property to a data column, and the color helpers convert
 * between packed red-green-blue integers and WPF colors. The rest reads and writes native vectors
 * laid out as first, last and end-of-storage pointers at offsets 0, 4 and 8, and drives a few
 * dialogs and native windows through raw offsets and user32 calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using System.Data;
using allebex;
using NativeAtl;
using std;
using static allebex.CGHelper;

internal partial class Module1
{
    /// <summary>
    /// Reads the int stored at offset 0 of the struct, turns it back into a GCHandle and casts the
    /// handle's target. The struct must have been filled by AllocDataViewHandle first; a handle
    /// whose target is still null returns null.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Data.DataView GetDataView(DataViewHandle* a) {
        // The handle value is stored as an int, so widening it back to IntPtr only restores what
        // GCHandle.ToIntPtr produced when pointers are 32 bits wide.
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Data.DataView)h.Target;
    }
    /// <summary>
    /// Replaces the target of the existing handle, so every holder of the same struct sees the new
    /// DataView. The handle stays allocated, and the same pointer is returned so calls can be
    /// chained.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe DataViewHandle* SetDataView(DataViewHandle* a, System.Data.DataView t) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Target = t;
        return a;
    }
    /// <summary>
    /// Frees the GCHandle so its target can be collected, then zeroes the slot. After this the
    /// struct needs AllocDataViewHandle again before any Get or Set. A second Free passes zero to
    /// GCHandle.FromIntPtr, which throws.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeDataViewHandle(DataViewHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Free();
        *(int*)a = 0;
    }
    /// <summary>
    /// Allocates a normal GCHandle with a null target and writes its value into the first four
    /// bytes, overwriting whatever was there, so call it only on a struct that holds no live
    /// handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe DataViewHandle* AllocDataViewHandle(DataViewHandle* a) {
        var ptr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)a = (int)ptr;
        return a;
    }
    /// <summary>
    /// Uses the same handle scheme as the DataView helpers above, with DataRowView as the target
    /// type.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Data.DataRowView GetDataRowView(DataRowViewHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Data.DataRowView)h.Target;
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe DataRowViewHandle* SetDataRowView(DataRowViewHandle* a, System.Data.DataRowView t) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Target = t;
        return a;
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeDataRowViewHandle(DataRowViewHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Free();
        *(int*)a = 0;
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe DataRowViewHandle* AllocDataRowViewHandle(DataRowViewHandle* a) {
        var ptr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)a = (int)ptr;
        return a;
    }
    /// <summary>
    /// Uses the same handle scheme for DataTable targets; the cast throws if the target is a
    /// different type.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Data.DataTable GetDataTable(DataTableHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Data.DataTable)h.Target;
    }
    /// <summary>
    /// Does exactly what GetDataTable does: it reads the target and leaves the handle unchanged.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Data.DataTable DereferenceDataTable(DataTableHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Data.DataTable)h.Target;
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe DataTableHandle* SetDataTable(DataTableHandle* a, System.Data.DataTable t) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Target = t;
        return a;
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeDataTableHandle(DataTableHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Free();
        *(int*)a = 0;
    }
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe DataTableHandle* AllocDataTableHandle(DataTableHandle* a) {
        var ptr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)a = (int)ptr;
        return a;
    }
    /// <summary>
    /// Uses the same handle scheme for DataRow targets.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Data.DataRow GetDataRow(DataRowHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Data.DataRow)h.Target;
    }
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Data.DataRow DereferenceDataRow(DataRowHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Data.DataRow)h.Target;
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe DataRowHandle* SetDataRow(DataRowHandle* a, System.Data.DataRow t) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Target = t;
        return a;
    }
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeDataRowHandle(DataRowHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Free();
        *(int*)a = 0;
    }
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe DataRowHandle* AllocDataRowHandle(DataRowHandle* a) {
        var ptr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(int*)a = (int)ptr;
        return a;
    }
    /// <summary>
    /// Disposes the target only when it implements IDisposable, then clears the target to null. The
    /// handle itself stays allocated, so FreeDataRowHandle is still needed afterwards.
    /// </summary>
    internal static unsafe void DisposeDataRow(DataRowHandle* c) {
        var d = DereferenceDataRow(c) as System.IDisposable;
        if (d != null) {
            d.Dispose();
        }
        SetDataRow(c, null);
    }
    /// <summary>
    /// Follows the same pattern for DataRowView: it disposes the target if possible, then nulls it
    /// and keeps the handle.
    /// </summary>
    internal static unsafe void DisposeDataRowView(DataRowViewHandle* c) {
        var d = DereferenceDataRowView(c) as System.IDisposable;
        if (d != null) {
            d.Dispose();
        }
        SetDataRowView(c, null);
    }
    /// <summary>
    /// The DataSet is disposed through an explicit IDisposable cast before the handle's target is
    /// cleared; a null result from the secure getter skips only the dispose step.
    /// </summary>
    internal static unsafe void DisposeDataSet(DataSetHandle* c) {
        var d = GetDataSetFromHandleSecure(c);
        if (d != null) {
            ((System.IDisposable)d).Dispose();
        }
        SetDataSetHandle(c, null);
    }
    /// <summary>
    /// Picks the new capacity for a vector of 8-byte elements. It grows geometrically by half, but
    /// never below the requested size. For a capacity of 10, half is 5 and geometric is 15: asking
    /// for 12 returns 15, while asking for 20 returns 20.
    /// </summary>
    internal static unsafe uint DataRowVectorCalculateGrowth(DataRowVector* a, uint _Newsize) {
        // Capacity is the byte distance from the first pointer at offset 0 to the end-of-storage
        // pointer at offset 8, divided by the 8-byte element size.
        var oldCapacity = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 3);
        var half = oldCapacity >> 1;
        // Checks for overflow before adding. 536870911 times 8 is the largest byte count that
        // still fits in 32 bits, so growth is capped at that value instead of wrapping.
        if (oldCapacity > 536870911u - half) {
            return 536870911u;
        }
        var geometric = half + oldCapacity;
        if (geometric >= _Newsize) {
            return geometric;
        }
        return _Newsize;
    }
    /// <summary>
    /// Allocates raw, uninitialized storage for _Count 8-byte rows; no constructors run. Counts
    /// above 536870911 are rejected first, because multiplying them by 8 would overflow 32 bits.
    /// </summary>
    internal static unsafe CWPFDataRow* NativeRowVectorAllocate(NativeRowVector* a, uint _Count) {
        if (_Count > 536870911u) {
            ThrowBadAlloc();
        }
        uint bytes = _Count * 8u;
        void* block;
        // Blocks of 4096 bytes or more go through the aligned allocator (600 rows make 4800 bytes
        // and take this path), smaller ones go through plain new, and a zero count yields null
        // without allocating.
        if (bytes >= 4096u) {
            block = AllocateAligned(bytes);
        } else if (bytes != 0u) {
            block = @new(bytes);
        } else {
            block = null;
        }
        return (CWPFDataRow*)block;
    }
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Data.DataRowView DereferenceDataRowView(DataRowViewHandle* a) {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Data.DataRowView)h.Target;
    }
    /// <summary>
    /// Makes a second, independent GCHandle to the same DataRow that r refers to. The two handles
    /// must be freed separately, and freeing one leaves the other's target intact.
    /// </summary>
    internal static unsafe DataRowHandle* CopyDataRowHandle(DataRowHandle* a, DataRowHandle* r) {
        var ptr = new IntPtr(((void*)(*(int*)r)));
        var h_ptr = GCHandle.FromIntPtr(ptr);
        ptr = GCHandle.ToIntPtr(GCHandle.Alloc(h_ptr.Target));
        *(int*)a = (int)ptr;
        return a;
    }

    /// <summary>
    /// Scans the setters in order and returns the first Setter whose property equals prop. Other
    /// SetterBase kinds, such as EventSetter, are skipped, and null means nothing matched.
    /// </summary>
    internal static Setter findSetter(SetterBaseCollection setters, DependencyProperty prop)
    {
        for (var i = 0; i < setters.Count; i++)
        {
            if (setters[i] is Setter)
            {
                var setter = (Setter)setters[i];
                if (setter.Property.Equals(prop))
                    return setter;
            }
        }
        return null;
    }

    /// <summary>
    /// Resolves the inherited style for key. For ListViewItem inside a ListView whose view is a
    /// GridView, it looks up GridView's item container style key instead. FindResource throws when
    /// nothing is found, so the key must resolve somewhere up the tree.
    /// </summary>
    internal static Style findCGStyle(FrameworkElement element, Object key)
    {
        var styleID = key;
        if (key == typeof(ListViewItem))
        {
            if (element is ListView) {
                if (((ListView)element).View is GridView) {
                    styleID = GridView.GridViewItemContainerStyleKey;
                }
            }
        }
        return (Style)element.FindResource(styleID);
    }

    /// <summary>
    /// Binds prop to a data column through a style that lives in the element's local resources
    /// under key. Unbinding and binding both work on that local style only.
    /// </summary>
    internal static void BindPropertyToColumn(DependencyProperty prop, int col, FrameworkElement element, Object key, IValueConverter converter)
    {
        // A negative column means unbind. Only a style already stored locally under key is
        // touched, and only its first setter for prop is removed; with no local style, nothing
        // happens.
        if (col < 0)
        {
            var style = (Style)element.Resources[key];
            if (style != null)
            {
                var setter = findSetter(style.Setters, prop);
                if (setter != null)
                    style.Setters.Remove(setter);
            }
        }
        else
        {
            // The binding path is the column index written as decimal text, so column 3 gives the
            // path "3".
            var setter_binding = new Binding(Convert.ToString(col));
            if (converter != null)
                setter_binding.Converter = converter;
            var style = (Style)element.Resources[key];
            // When no local style exists yet, a new one is created for the type in key and based
            // on the inherited style, so the existing setters keep applying. This cast requires
            // key to be a System.Type.
            if (style == null)
            {
                var baseStyle = findCGStyle(element, key);
                style = new Style((System.Type)key, baseStyle);
                element.Resources.Add(key, style);
            }
            SetterBaseCollection setters = style.Setters;
            Setter setter = new Setter(prop, setter_binding);
            // Each call appends a new setter; an earlier setter for the same property is not
            // removed in this branch.
            setters.Add(setter);
        }
    }

    /// <summary>
    /// Follows the same logic, keyed by a column name held in a native string. An empty string
    /// unbinds, and any other text becomes the binding path through the string cache.
    /// </summary>
    unsafe internal static void BindPropertyToColumn(DependencyProperty prop, NativeString* col, FrameworkElement element, Object key, IValueConverter converter)
    {
        if (IsNativeStringEmpty((NativeString2*)col))
        {
            var style = (Style)element.Resources[key];
            if (style != null)
            {
                var setter = findSetter(style.Setters, prop);
                if (setter != null)
                    style.Setters.Remove(setter);
            }
        }
        else
        {
            var setter_binding = new Binding(GetCachedString(new string(GetNativeStringChars((NativeString2*)col))));
            if (converter != null)
                setter_binding.Converter = converter;
            var style = (Style)element.Resources[key];
            if (style == null)
            {
                var baseStyle = findCGStyle(element, key);
                style = new Style((System.Type)key, baseStyle);
                element.Resources.Add(key, style);
            }
            SetterBaseCollection setters = style.Setters;
            Setter setter = new Setter(prop, setter_binding);
            setters.Add(setter);
        }
    }

    /// <summary>
    /// Attaches a CGColorConverter only when a column is given; the unbind path passes a null
    /// converter, which BindPropertyToColumn then ignores.
    /// </summary>
    internal static void BindCGColorToColumn(DependencyProperty prop, int col, FrameworkElement element, Object key)
    {
        IValueConverter converter = null;
        if (col >= 0)
            converter = new CGColorConverter();
        BindPropertyToColumn(prop, col, element, key, converter);
    }

    /// <summary>
    /// Makes the same choice for the native-string overload: a non-empty name gets the color
    /// converter.
    /// </summary>
    unsafe internal static void BindCGColorToColumn(DependencyProperty prop, NativeString* col, FrameworkElement element, Object key)
    {
        IValueConverter converter = null;
        if (!IsNativeStringEmpty((NativeString2*)col))
            converter = new CGColorConverter();
        BindPropertyToColumn(prop, col, element, key, converter);
    }

    /// <summary>
    /// Weights the low byte 0.299, the next byte 0.587 and the third byte 0.114, and ignores the
    /// top byte. White (0x00FFFFFF) scores 255, above 175, and counts as bright. Pure low-byte red
    /// (0xFF) scores about 76 and does not.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool BrightLuminance(uint c)
    {
        var lum = (255 & (c)) * 0.299 + (255 & (c >> 8)) * 0.587 + (255 & (c >> 16)) * 0.114;
        return (lum > 175);
    }

    /// <summary>
    /// Binds prop through a multi-binding. The converter first receives the column's value, then
    /// the value of the inherited style's binding for the same property, when that setter holds a
    /// plain Binding.
    /// </summary>
    internal static void BindMultiPropertyToColumn(DependencyProperty prop, int col, System.Windows.FrameworkElement element, Object key, IMultiValueConverter converter)
    {
        if (col < 0)
        {
            var style = (Style)element.Resources[key];
            if (style != null)
            {
                var setter = findSetter(style.Setters, prop);
                if (setter != null)
                    style.Setters.Remove(setter);
            }
        }
        else
        {
            var setter_binding = new MultiBinding();
            if (converter != null)
                setter_binding.Converter = converter;
            // The column binding is added first, so it is always the converter's first input, and
            // the inherited binding, if any, is the second.
            setter_binding.Bindings.Add(new Binding(Convert.ToString(col)));
            // Unlike the single-binding version, the inherited style is looked up even when a
            // local style already exists, because its binding is reused as the second input.
            var baseStyle = findCGStyle(element, key);
            if (baseStyle != null)
            {
                var baseStyleSetter = findSetter(baseStyle.Setters, prop);
                if (baseStyleSetter != null)
                {
                    if (baseStyleSetter.Value is Binding)
                        setter_binding.Bindings.Add((Binding)baseStyleSetter.Value);
                }
            }
            var style = (Style)element.Resources[key];
            if (style == null)
            {
                style = new Style((System.Type)key, baseStyle);
                element.Resources.Add(key, style);
            }
            SetterBaseCollection setters = style.Setters;
            Setter setter = new Setter(prop, setter_binding);
            setters.Add(setter);
        }
    }

    /// <summary>
    /// Uses the list-box color multi-converter only when binding. A negative column falls through
    /// to the unbind branch with a null converter.
    /// </summary>
    internal static void BindCGListBoxColorToColumn(DependencyProperty prop, int col, FrameworkElement element, Object key)
    {
        IMultiValueConverter converter = null;
        if (col >= 0)
            converter = new CGListBoxColorConverter();
        BindMultiPropertyToColumn(prop, col, element, key, converter);
    }

    /// <summary>
    /// Unpacks red from the low byte, green from the next byte and blue from the third. With
    /// withalpha set, the top byte becomes alpha, so 0x80FF0000 yields A=0x80, R=0, G=0, B=0xFF.
    /// Without it, FromRgb makes the color fully opaque.
    /// </summary>
    internal static Color COLORREF2Color(uint c, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool withalpha)
    {
        Color newcolor;
        if (withalpha)
        {
            newcolor = Color.FromArgb(
                (byte)((c >> 24)),
                (byte)(c),
                (byte)(c >> 8),
                (byte)(c >> 16)
            );
        }
        else
        {
            newcolor = Color.FromRgb(
                (byte)(c),
                (byte)(c >> 8),
                (byte)(c >> 16)
            );
        }
        return newcolor;
    }

    /// <summary>
    /// Packs a color the way COLORREF2Color unpacks it: red in bits 0 to 7, green in bits 8 to 15,
    /// blue in bits 16 to 23. Alpha goes into the top byte only when withalpha is set, so R=1, G=2,
    /// B=3 gives 0x00030201.
    /// </summary>
    internal static uint Color2COLORREF(Color c, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool withalpha)
    {
        uint newcolor = 0;
        uint Red, Green, Blue, Alpha;
        Red = c.R;
        uint t1, t2;
        t1 = (uint)c.G;
        t2 = (uint)c.B;
        Green = (uint)((t1) << 8);
        Blue = (uint)((t2) << 16);
        newcolor = Red | Green | Blue;
        if (withalpha)
        {
            Alpha = (uint)c.A;
            newcolor |= (Alpha << 24);
        }
        return newcolor;
    }

    /// <summary>
    /// Always builds an opaque brush, because the top byte of c is ignored.
    /// </summary>
    internal static Brush CreateSolidColorBrush(uint c)
    {
        return new SolidColorBrush(COLORREF2Color(c, false));
    }

    /// <summary>
    /// Returns true when o is a FrameworkElement with a non-null DataContext. For a data grid, a
    /// string DataContext counts as having none.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasDataContext(object o, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isdatagrid)
    {
        var gs = o as FrameworkElement;
        if (gs != null)
        {
            if (gs.DataContext != null)
            {
                if (isdatagrid && (gs.DataContext as string) != null)
                    return false;
                else
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps a clicked grid row to its index through the row's DataContext and writes the index
    /// through row. A context that is not a CWPFMatrixRowRef passes null to IndexOfRowRef. The
    /// return value is always true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool DoGetClickRow(Row r, CWPFMatrixBase* matrix, int* row)
    {
        var rf = r.DataContext as CWPFMatrixRowRef;
        *row = IndexOfRowRef(matrix, rf);
        return true;
    }

    /// <summary>
    /// Stores wnd at offset 36, puts a new viewer control into the handle at offset 28, names it
    /// after the native string at offset 24, and sets the byte at offset 40 to 1. The handle at
    /// offset 28 must already be allocated, because netFrameworkElement_set only replaces an
    /// existing target.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool ConstructManagedCounterpart(CWPFListLabelViewerControl* a, CWPFWndBase* wnd)
    {
        *(CWPFWndBase**)((byte*)a + 36) = wnd;
        var lv = (NativeControlRef*)((byte*)a + 28);
        netFrameworkElement_set(lv, new combit.Reporting.Wpf.EnhancedViewerControl());
        var element = netFrameworkElement_get(lv);
        // The name goes through the string cache, so equal names share one managed string
        // instance.
        var cached_id = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 24))));
        element.Name = cached_id;
        *(sbyte*)((byte*)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// This and the accessors below read the element from the handle at offset 28 and cast it with
    /// as. If the element is not the viewer control, the cast yields null and the member access
    /// throws NullReferenceException.
    /// </summary>
    unsafe internal static int doGetPageCount(CWPFListLabelViewerControl* a)
    {
        return (netFrameworkElement_deref((NativeControlRef*)((byte*)a + 28)) as combit.Reporting.Wpf.EnhancedViewerControl).PageCount;
    }

    unsafe internal static int doGetInt(CWPFListLabelViewerControl* a)
    {
        return (netFrameworkElement_deref((NativeControlRef*)((byte*)a + 28)) as combit.Reporting.Wpf.EnhancedViewerControl).CurrentPage;
    }

    /// <summary>
    /// Writes the viewer's current page; the viewer itself decides what an out-of-range value does.
    /// </summary>
    unsafe internal static void doSetInt(CWPFListLabelViewerControl* a, int value)
    {
        (netFrameworkElement_deref((NativeControlRef*)((byte*)a + 28)) as combit.Reporting.Wpf.EnhancedViewerControl).CurrentPage = value;
    }

    unsafe internal static double doGetDouble(CWPFListLabelViewerControl* a)
    {
        return (netFrameworkElement_deref((NativeControlRef*)((byte*)a + 28)) as combit.Reporting.Wpf.EnhancedViewerControl).Zoom;
    }

    /// <summary>
    /// Sets the viewer's zoom from a double, with no range check here.
    /// </summary>
    unsafe internal static void doSetDouble(CWPFListLabelViewerControl* a, double value)
    {
        (netFrameworkElement_deref((NativeControlRef*)((byte*)a + 28)) as combit.Reporting.Wpf.EnhancedViewerControl).Zoom = value;
    }

    /// <summary>
    /// Toggles the viewer's thumbnail pane.
    /// </summary>
    unsafe internal static void doSetBit1(CWPFListLabelViewerControl* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_deref((NativeControlRef*)((byte*)a + 28)) as combit.Reporting.Wpf.EnhancedViewerControl).ShowThumbnails = value;
    }

    /// <summary>
    /// Toggles the viewer's toolbar.
    /// </summary>
    unsafe internal static void doSetBit2(CWPFListLabelViewerControl* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_deref((NativeControlRef*)((byte*)a + 28)) as combit.Reporting.Wpf.EnhancedViewerControl).ShowToolBar = value;
    }

    /// <summary>
    /// Uses the same GCHandle scheme as the data helpers, for the FrameworkElement behind a native
    /// control.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    unsafe internal static NativeControlRef* netFrameworkElement_set(NativeControlRef* a, System.Windows.FrameworkElement t)
    {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        h.Target = t;
        return a;
    }

    [System.Security.SecuritySafeCritical()]
    unsafe internal static System.Windows.FrameworkElement netFrameworkElement_get(NativeControlRef* a)
    {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Windows.FrameworkElement)h.Target;
    }

    /// <summary>
    /// Does exactly what netFrameworkElement_get does.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    unsafe internal static System.Windows.FrameworkElement netFrameworkElement_deref(NativeControlRef* a)
    {
        var ptr = new IntPtr(((void*)(*(int*)a)));
        var h = GCHandle.FromIntPtr(ptr);
        return (System.Windows.FrameworkElement)h.Target;
    }

    /// <summary>
    /// Builds the base dialog content first, then shows or hides the save-as, open and find buttons
    /// together according to the byte at offset 264. The base content is returned unchanged.
    /// </summary>
    unsafe internal static CWPFFrameworkElement* CWPFSuchDialog_CreateContent(CWPFSuchDialog* a)
    {
        var baseret = CreateDialogContent((CWPFDialog*)a);
        var saveSupport = *(byte*)((byte*)a + 264) != 0;
        SetButtonVisible((CWPFWndBase*)a, (CGButtonClass.ButtonClass)ButtonClass.CGCMD_SAVE_AS, saveSupport);
        SetButtonVisible((CWPFWndBase*)a, (CGButtonClass.ButtonClass)ButtonClass.CGCMD_OPEN, saveSupport);
        SetButtonVisible((CWPFWndBase*)a, (CGButtonClass.ButtonClass)ButtonClass.CGCMD_FIND, saveSupport);
        return baseret;
    }

    /// <summary>
    /// Ends the dialog with result 0.
    /// </summary>
    unsafe internal static void CWPFSuchDialog_OnClose(CWPFSuchDialog* a)
    {
        EndDialogWithResult((CWPFDialog*)a, 0);
    }

    /// <summary>
    /// Ends the dialog with result 1.
    /// </summary>
    unsafe internal static void CWPFSuchDialog_OnOk(CWPFSuchDialog* a)
    {
        EndDialogWithResult((CWPFDialog*)a, 1);
    }

    /// <summary>
    /// Fills four consecutive doubles in the order left, top, right, bottom at offsets 0, 8, 16 and
    /// 24, and returns the same pointer.
    /// </summary>
    unsafe internal static CWPFRect* CWPFRect_rect_double(CWPFRect* a, double l, double t, double r, double b)
    {
        *(double*)a = l;
        *(double*)((byte*)a + 8) = t;
        *(double*)((byte*)a + 16) = r;
        *(double*)((byte*)a + 24) = b;
        return a;
    }

    /// <summary>
    /// Repaints a window and then, depth first, all of its descendants. GetWindow with 5 (GW_CHILD)
    /// finds a child, 1 (GW_HWNDLAST) jumps to the last sibling, and 3 (GW_HWNDPREV) walks
    /// backwards, so siblings are updated from last to first.
    /// </summary>
    unsafe internal static void helper_sub_update_wnd(WindowHandle* wnd)
    {
        UpdateWindow(wnd);
        var child = GetWindow((wnd), 5);
        if (child != null)
        {
            child = GetWindow(child, 1);
            if (child != null)
            {
                do
                {
                    helper_sub_update_wnd(child);
                    child = GetWindow(child, 3);
                } while (child != null);
            }
        }
    }

    /// <summary>
    /// Closes a progress box: it ends the taskbar progress, re-enables the parent window, runs the
    /// dialog hook, then repaints and activates the parent. Finally it clears the stored parent, so
    /// a repeated call skips the parent steps.
    /// </summary>
    unsafe internal static void CWPFProgressBox_EndProgressBox(CWPFProgressBox* a)
    {
        EndTaskbarProgress((CTaskbarProgress*)((byte*)a + 688));
        var parent = *(WindowHandle**)((byte*)a + 700);
        if (parent != null)
            EnableWindow(parent, 1);
        NoOpDialogHook6((CWPFDialog*)a);
        // The parent field is read again after the hook rather than reusing the earlier value, so
        // the repaint and activation use whatever the field holds at that point.
        parent = *(WindowHandle**)((byte*)a + 700);
        if (parent != null)
        {
            helper_sub_update_wnd(parent);
            SetActiveWindow(parent);
        }
        *(WindowHandle**)((byte*)a + 700) = null;
    }

    /// <summary>
    /// Returns the address of slot _Pos counted from the first pointer in 4-byte steps. No bounds
    /// check is made, so _Pos must be below TextBoxVectorSize.
    /// </summary>
    unsafe internal static WpfLabeledTextBox** TextBoxVectorAt(NativeTextBoxVector* a, uint _Pos)
    {
        return (WpfLabeledTextBox**)((int)(_Pos * 4u) + *(int*)a);
    }

    /// <summary>
    /// The element count is the byte distance from first to last divided by 4; for example, first
    /// 0x1000 and last 0x100C give 3.
    /// </summary>
    unsafe internal static uint TextBoxVectorSize(NativeTextBoxVector* a)
    {
        return (uint)((*(int*)((byte*)a + 4) - *(int*)a) >> 2);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool TextBoxVectorEmpty(NativeTextBoxVector* a)
    {
        return *(int*)a == *(int*)((byte*)a + 4);
    }

    /// <summary>
    /// Empties the vector by moving last back to first; capacity and the buffer are kept.
    /// </summary>
    unsafe internal static void TextBoxVectorClear(NativeTextBoxVector* a)
    {
        *(int*)((byte*)a + 4) = *(int*)a;
    }

    /// <summary>
    /// Appends a copy of the pointer that _Val points to, reallocating when the vector is full.
    /// </summary>
    unsafe internal static void TextBoxVectorPushBack(NativeTextBoxVector* a, WpfLabeledTextBox** _Val)
    {
        PushBackPointer(a, _Val);
    }

    unsafe internal static void TextBoxVectorTidy(NativeTextBoxVector* a)
    {
        TidyVector(a);
    }

    /// <summary>
    /// Zeroes first, last and end, leaving an empty vector with no buffer that Size reports as 0.
    /// </summary>
    unsafe internal static NativeTextBoxVector* TextBoxVectorConstruct(NativeTextBoxVector* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Uses the same three-pointer layout and 4-byte slots as the text-box vector, with
    /// WpfTextBlock pointers as elements.
    /// </summary>
    unsafe internal static WpfTextBlock** TextBlockVectorAt(NativeTextBlockVector* a, uint _Pos)
    {
        return (WpfTextBlock**)((int)(_Pos * 4u) + *(int*)a);
    }

    unsafe internal static uint TextBlockVectorSize(NativeTextBlockVector* a)
    {
        return (uint)((*(int*)((byte*)a + 4) - *(int*)a) >> 2);
    }

    unsafe internal static void TextBlockVectorClear(NativeTextBlockVector* a)
    {
        *(int*)((byte*)a + 4) = *(int*)a;
    }

    unsafe internal static void TextBlockVectorPushBack(NativeTextBlockVector* a, WpfTextBlock** _Val)
    {
        PushBackPointer(a, _Val);
    }

    unsafe internal static void TextBlockVectorTidy(NativeTextBlockVector* a)
    {
        TidyVector(a);
    }

    unsafe internal static NativeTextBlockVector* TextBlockVectorConstruct(NativeTextBlockVector* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Uses the same layout for CWPFGrid pointers.
    /// </summary>
    unsafe internal static CWPFGrid** GridVectorAt(NativeGridVector* a, uint _Pos)
    {
        return (CWPFGrid**)((int)(_Pos * 4u) + *(int*)a);
    }

    unsafe internal static uint GridVectorSize(NativeGridVector* a)
    {
        return (uint)((*(int*)((byte*)a + 4) - *(int*)a) >> 2);
    }

    unsafe internal static void GridVectorClear(NativeGridVector* a)
    {
        *(int*)((byte*)a + 4) = *(int*)a;
    }

    unsafe internal static void GridVectorPushBack(NativeGridVector* a, CWPFGrid** _Val)
    {
        PushBackPointer(a, _Val);
    }

    unsafe internal static void GridVectorTidy(NativeGridVector* a)
    {
        TidyVector(a);
    }

    unsafe internal static NativeGridVector* GridVectorConstruct(NativeGridVector* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Uses the same layout for check-box handles.
    /// </summary>
    unsafe internal static CheckBoxHandle** CheckBoxVectorAt(NativeCheckBoxVector* a, uint _Pos)
    {
        return (CheckBoxHandle**)((int)(_Pos * 4u) + *(int*)a);
    }

    unsafe internal static uint CheckBoxVectorSize(NativeCheckBoxVector* a)
    {
        return (uint)((*(int*)((byte*)a + 4) - *(int*)a) >> 2);
    }

    unsafe internal static void CheckBoxVectorClear(NativeCheckBoxVector* a)
    {
        *(int*)((byte*)a + 4) = *(int*)a;
    }

    unsafe internal static void CheckBoxVectorPushBack(NativeCheckBoxVector* a, CheckBoxHandle** _Val)
    {
        PushBackPointer(a, _Val);
    }

    unsafe internal static void CheckBoxVectorTidy(NativeCheckBoxVector* a)
    {
        TidyVector(a);
    }

    unsafe internal static NativeCheckBoxVector* CheckBoxVectorConstruct(NativeCheckBoxVector* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Uses the same layout for button handles.
    /// </summary>
    unsafe internal static ButtonHandle** ButtonVectorAt(NativeButtonVector* a, uint _Pos)
    {
        return (ButtonHandle**)((int)(_Pos * 4u) + *(int*)a);
    }

    unsafe internal static uint ButtonVectorSize(NativeButtonVector* a)
    {
        return (uint)((*(int*)((byte*)a + 4) - *(int*)a) >> 2);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool ButtonVectorEmpty(NativeButtonVector* a)
    {
        return *(int*)a == *(int*)((byte*)a + 4);
    }

    unsafe internal static void ButtonVectorClear(NativeButtonVector* a)
    {
        *(int*)((byte*)a + 4) = *(int*)a;
    }

    unsafe internal static void ButtonVectorPushBack(NativeButtonVector* a, ButtonHandle** _Val)
    {
        PushBackPointer(a, _Val);
    }

    unsafe internal static void ButtonVectorTidy(NativeButtonVector* a)
    {
        TidyVector(a);
    }

    unsafe internal static NativeButtonVector* ButtonVectorConstruct(NativeButtonVector* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Reads the count stored as an int at offset 12 of the buffer struct.
    /// </summary>
    unsafe internal static uint SizedBufferSize(NativeSizedBuffer* a)
    {
        return (uint)(*(int*)((byte*)a + 12));
    }

    unsafe internal static void SizedBufferTidy(NativeSizedBuffer* a)
    {
        TidyVector(a);
    }

    /// <summary>
    /// Returns slot _Pos of a vector of 4-byte native strings, without a bounds check.
    /// </summary>
    unsafe internal static NativeString* ColumnIndexVectorAt(ColumnIndexVector* a, uint _Pos)
    {
        return (NativeString*)((int)(_Pos * 4u) + *(int*)a);
    }

    unsafe internal static void ColumnIndexVectorPushBack(ColumnIndexVector* a, NativeString* _Val)
    {
        ColumnIndexVectorEmplaceBack(a, _Val);
    }

    /// <summary>
    /// Constructs in place while last has not reached end-of-storage; otherwise it hands the append
    /// position to EmplaceReallocate, which takes over growing and copying.
    /// </summary>
    unsafe internal static NativeString* ColumnIndexVectorEmplaceBack(ColumnIndexVector* a, NativeString* b)
    {
        var last = (uint)(*(int*)((byte*)a + 4));
        if ((int)last != *(int*)((byte*)a + 8))
        {
            return ColumnIndexVectorEmplaceBackUnchecked(a, b);
        }
        return EmplaceReallocate(a, (NativeString*)(int)last, b);
    }

    /// <summary>
    /// Copy-constructs the string at the current last position, advances last by 4, and returns the
    /// address of the new element.
    /// </summary>
    unsafe internal static NativeString* ColumnIndexVectorEmplaceBackUnchecked(ColumnIndexVector* a, NativeString* b)
    {
        CopyConstructNativeString((NativeString*)(*(int*)((byte*)a + 4)), b);
        var pos = *(int*)((byte*)a + 4);
        *(int*)((byte*)a + 4) = pos + 4;
        return (NativeString*)pos;
    }

    /// <summary>
    /// Releases every string before the buffer goes away, since clearing last alone would leave
    /// their storage allocated.
    /// </summary>
    unsafe internal static void ColumnIndexVectorTidy(ColumnIndexVector* a)
    {
        DestroyStringVector(a);
    }

    unsafe internal static ColumnIndexVector* ColumnIndexVectorConstruct(ColumnIndexVector* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Returns true when the comparison reports 0; argument order follows CompareNativeStrings,
    /// with the native string first.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool NativeStringEquals(sbyte* psz1, NativeString* str2)
    {
        return CompareNativeStrings(str2, psz1) == 0;
    }

    /// <summary>
    /// The elements are raw pointers, so destroying a range needs no work; the same holds for the
    /// four pointer-vector variants below.
    /// </summary>
    unsafe internal static void TextBoxVectorDestroyRange(NativeTextBoxVector* a, WpfLabeledTextBox** _First, WpfLabeledTextBox** _Last)
    {
    }

    unsafe internal static void TextBlockVectorDestroyRange(NativeTextBlockVector* a, WpfTextBlock** _First, WpfTextBlock** _Last)
    {
    }

    unsafe internal static void GridVectorDestroyRange(NativeGridVector* a, CWPFGrid** _First, CWPFGrid** _Last)
    {
    }

    unsafe internal static void CheckBoxVectorDestroyRange(NativeCheckBoxVector* a, CheckBoxHandle** _First, CheckBoxHandle** _Last)
    {
    }

    unsafe internal static void ButtonVectorDestroyRange(NativeButtonVector* a, ButtonHandle** _First, ButtonHandle** _Last)
    {
    }

    /// <summary>
    /// Replaces a's contents with copies of _Right's strings from first to last. The tag argument
    /// is ignored, and a forward-iterator tag is passed instead.
    /// </summary>
    unsafe internal static void ColumnIndexVectorCopy(ColumnIndexVector* a, ColumnIndexVector* _Right, NativeIteratorCategory tag)
    {
        var _Nominal = default(std.forward_iterator_tag);
        AssignStringRange(a, (NativeString*)(*(int*)_Right), (NativeString*)(*(int*)((byte*)_Right + 4)), _Nominal);
    }

    /// <summary>
    /// Points the iterator at bit 0 of the 32-bit word at _Ptr, storing the word pointer at offset
    /// 0 and the bit offset at offset 4.
    /// </summary>
    unsafe internal static NativeBitIterator* BitIteratorConstruct(NativeBitIterator* a, uint* _Ptr, std._Container_base0* _Mypvbool)
    {
        *(int*)a = (int)_Ptr;
        *(int*)((byte*)a + 4) = 0;
        return a;
    }

    /// <summary>
    /// Copies _Right's storage words from first to last into a through the uint range assignment.
    /// </summary>
    unsafe internal static void BitVectorCopy(NativeBitVector* a, NativeBitVector* _Right, NativeIteratorCategory tag)
    {
        var _Nominal = default(std.forward_iterator_tag);
        AssignUIntRange(a, (uint*)(*(int*)_Right), (uint*)(*(int*)((byte*)_Right + 4)), _Nominal);
    }

    unsafe internal static void BitVectorTidy(NativeBitVector* a)
    {
        TidyVector(a);
    }

    /// <summary>
    /// Frees each string's buffer from _First up to but not including _Last, stepping 4 bytes at a
    /// time; an empty range does nothing.
    /// </summary>
    unsafe internal static void ColumnIndexVectorDestroyRange(ColumnIndexVector* a, NativeString* _First, NativeString* _Last)
    {
        var current = _First;
        if ((int)(_First) != (int)(_Last))
        {
            do
            {
                DeleteBufferAndFree(current, 0u);
                current = (NativeString*)((int)current + 4);
            } while ((int)(current) != (int)(_Last));
        }
    }

    /// <summary>
    /// Returns the vector pointer itself reinterpreted as a bit reference.
    /// </summary>
    unsafe internal static NativeBitReference* BitVectorConstProxy(NativeBitVector* a)
    {
        return (NativeBitReference*)a;
    }

    /// <summary>
    /// Moves a bit iterator by _Off bits across 32-bit words. From bit 30, adding 5 gives 35, so it
    /// moves one word forward and lands on bit 3. From bit 3, adding -5 crosses below zero, which
    /// the negative branch handles.
    /// </summary>
    unsafe internal static NativeBitIterator* BitIteratorAdd(NativeBitIterator* a, int _Off)
    {
        int _Diff;
        if (_Off < 0)
        {
            var off_sum = (uint)(*(int*)((byte*)a + 4));
            // Taken only when the move goes before the current word. For bit 3 with _Off -5, _Diff
            // is -2, the word pointer moves back 4 bytes plus 4 more for every further 32 bits,
            // and the bit becomes -2 & 31, which is 30.
            if (off_sum < (uint)(-_Off))
            {
                _Diff = _Off + (int)off_sum;
                *(int*)a = *(int*)a + (-4 - (int)((uint)(-1 - _Diff) >> 5 << 2));
                *(int*)((byte*)a + 4) = _Diff & 31;
                return a;
            }
        }
        // Handles non-negative sums: the word pointer advances 4 bytes for each full 32 bits, and
        // the remainder becomes the new bit offset.
        _Diff = _Off + *(int*)((byte*)a + 4);
        *(int*)a = *(int*)a + (int)((uint)_Diff >> 5 << 2);
        *(int*)((byte*)a + 4) = _Diff & 31;
        return a;
    }

    unsafe internal static void BitVectorDestroyRange(NativeBitVector* a, uint* _First, uint* _Last)
    {
    }

    /// <summary>
    /// Declares the user32 GetWindow call used to walk the child and sibling windows.
    /// </summary>
    [DllImport("user32.dll")]
    unsafe internal static extern WindowHandle* GetWindow(WindowHandle* hWnd, uint uCmd);

    [DllImport("user32.dll")]
    unsafe internal static extern int UpdateWindow(WindowHandle* hWnd);

    [DllImport("user32.dll")]
    unsafe internal static extern int EnableWindow(WindowHandle* hWnd, int bEnable);

    [DllImport("user32.dll")]
    unsafe internal static extern WindowHandle* SetActiveWindow(WindowHandle* hWnd);

    /// <summary>
    /// Both native entry points use the cdecl calling convention, which must match how the DLL
    /// exports them.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CTaskbarProgress_EndProgress", CallingConvention = CallingConvention.Cdecl)]
    unsafe internal static extern void EndTaskbarProgress(CTaskbarProgress* progress);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_CreateContent", CallingConvention = CallingConvention.Cdecl)]
    unsafe internal static extern CWPFFrameworkElement* CreateDialogContent(CWPFDialog* dialog);

    /// <summary>
    /// Appends one 4-byte element. A full vector first moves to a buffer grown by half.
    /// </summary>
    unsafe internal static void PushBackPointer(void* a, void* _Val)
    {
        // A full vector (last equals end) first asks GrowCapacity4 for room for at least one more
        // element, then moves the elements into a freshly allocated pointer array of that
        // capacity.
        if (*(int*)((byte*)a + 4) == *(int*)((byte*)a + 8))
        {
            var capacity = GrowCapacity4((StdVectorPtr*)a, (uint)(*(int*)((byte*)a + 4) - *(int*)a >> 2) + 1u);
            MoveToBuffer(a, AllocatePointerArray(null, capacity), capacity * 4u);
        }
        // last is read only after any move, because reallocation changes the buffer address. The
        // value is copied by reading four bytes from _Val.
        var last = *(int*)((byte*)a + 4);
        *(int*)last = *(int*)_Val;
        *(int*)((byte*)a + 4) = last + 4;
    }

    /// <summary>
    /// Releases the strings, then frees the buffer.
    /// </summary>
    unsafe internal static void DestroyStringVector(ColumnIndexVector* a)
    {
        // The elements are destroyed before the buffer is freed, so each string is released while
        // its storage is still valid.
        DestroyElements(a);
        TidyVector(a);
    }
}
