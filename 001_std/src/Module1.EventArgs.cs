/*
 * Connects native event and control records to WPF objects. Each native event record holds, at
 * offset 4, a handle that GetEventArgs turns into the managed event args. Each accessor casts
 * those args to the type it expects, then reads or writes one property; points and sizes are
 * copied into native double pairs, with X or width at offset 0 and Y or height at offset 8. The
 * click, edit and validation helpers map the clicked WPF element back to a matrix row and column
 * through the DoGetClickRowAndCol overloads, which parse the column from a binding path, sort
 * member path or field name and find the row through IndexOfRowRef. The GC handle helpers read a
 * handle kept as a 32-bit int in native memory, and the node storage helpers build, walk and free
 * 24-byte nodes around a self-linked head node. Most index lookups return -1, and most checks
 * return false, when the event's source is not of the expected type.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using allebex;
using NativeAtl;

internal partial class Module1
{
    #region unsafe

    #region class CWPFDialog

    internal unsafe static void SetEmojiAndTooltip(CWPFDialog* dlg, NativeString* emoji, NativeString* tooltiptext)
    {
        // The emoji element is looked up in the dialog window's control template. If the template
        // has no PART_Emoji, or that part is not an Emoji.Wpf.TextBlock, nothing changes.
        Window wnd = GetDialogWindow(dlg);
        var template = wnd.Template;
        // FrameworkTemplate.FindName needs the templated parent, here the window itself, to
        // resolve a name inside the applied template.
        var textblock = template.FindName("PART_Emoji", wnd) as Emoji.Wpf.TextBlock;
        if (textblock != null)
        {
            // An empty emoji collapses the element and also clears its text and tooltip, so a
            // later display does not show values left from an earlier call.
            if (IsNativeStringEmpty((NativeString2*)emoji))
            {
                textblock.Visibility = Visibility.Collapsed;
                textblock.Text = "";
                textblock.ToolTip = null;
            }
            else
            {
                // The emoji is decoded from UTF-8 through UTF8ToS, while the tooltip is built from
                // the native string's characters and passed through GetCachedString. The element
                // is made visible only after both are in place.
                textblock.Text = UTF8ToS(emoji);
                textblock.ToolTip = GetCachedString(new string(GetNativeStringChars((NativeString2*)tooltiptext)));
                textblock.Visibility = Visibility.Visible;
            }
        }
    }

    #endregion

    #region class CWPFGCHandle

    // PURPOSE:		Free a GC handle.
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeGcHandle(NativeGcHandle* handle)
    {
        // The handle value sits in the first 4 bytes of the native record as a 32-bit int. It is
        // widened to IntPtr and cast back to the GCHandle it came from.
        IntPtr h = new IntPtr(*(int*)handle);
        GCHandle gch = (GCHandle)h;
        // Freeing the handle lets the referenced object be collected. The stored int is then set
        // to 0, so the native record no longer carries the value of a freed handle.
        gch.Free();
        *(int*)handle = 0;
    }

    #endregion

    #region node storage

    // PURPOSE:		Remove all nodes.
    internal unsafe static void ClearNodeTree(std.NodeList* list)
    {
        // The list's first field points to the head node; the head's offset-4 link is where the
        // node walk starts. The list pointer is passed as both sink and allocator. After the nodes
        // are freed, all three of the head's links point back to the head and the count at list+4
        // is set to 0. This is the same self-linked state that CreateNodeHead produces.
        std.ListNode* head = *(std.ListNode**)list;
        DestroyNodes((std.NodeSink*)list, (std.NodeAllocator*)list, *(std.ListNode**)((byte*)head + 4));
        *(std.ListNode**)((byte*)head + 4) = head;
        *(std.ListNode**)head = head;
        *(std.ListNode**)((byte*)head + 8) = head;
        *(uint*)((byte*)list + 4) = 0u;
    }

    internal unsafe static void DestroyNodes(std.NodeSink* sink, std.NodeAllocator* allocator, std.ListNode* rootNode)
    {
        // CreateNodeHead sets the byte at offset 13 to 1 on the head, so the loop stops when a
        // link leads back to the head. A node whose byte 13 is 0 gets destroyed.
        while (*((sbyte*)rootNode + 13) == 0)
        {
            // The subtree under the offset-8 link is freed by recursion, while the offset-0 link
            // is followed by the loop. Recursion depth therefore grows only along offset-8 chains.
            // Example: a start node whose offset-8 link is node B and whose offset-0 link is the
            // head. The walk frees B (B's links reach the head and stop), frees the start node,
            // then reaches the head and ends.
            DestroyNodes(sink, allocator, *(std.ListNode**)((byte*)rootNode + 8));
            std.ListNode* node = rootNode;
            rootNode = *(std.ListNode**)rootNode;
            // Each node is freed with a size of 24 bytes, the per-node size that AllocateNodes
            // uses.
            delete(node, 24u);
        }
    }

    /// <summary>
    /// Builds the head node for an empty storage: one 24-byte node whose three links all point to
    /// itself, with the bytes at offsets 12 and 13 set to 1. DestroyNodes stops at a node whose
    /// offset-13 byte is set.
    /// </summary>
    internal unsafe static std.ListNode* CreateNodeHead(std.NodeAllocator* allocator)
    {
        // A count of 1 asks for 24 bytes, which is below 4096, so the memory comes from @new.
        std.ListNode* node = AllocateNodes(allocator, 1u);
        *(std.ListNode**)node = node;
        *(std.ListNode**)((byte*)node + 4) = node;
        *(std.ListNode**)((byte*)node + 8) = node;
        *((sbyte*)node + 12) = 1;
        *((sbyte*)node + 13) = 1;
        return node;
    }

    /// <summary>
    /// Map storage is reinterpreted as a block and freed through FreeBlock, which reads its pointer
    /// at offset 4.
    /// </summary>
    internal unsafe static void DisposeMapStorage(std.MapStorage* storage)
    {
        FreeBlock((std.BlockStorage*)storage);
    }

    internal unsafe static std.ListNode* AllocateNodes(std.NodeAllocator* allocator, uint count)
    {
        // 178956970 is the largest count whose size in bytes (count * 24) still fits in a uint:
        // 178956970 * 24 = 4294967280. Anything larger would wrap the 32-bit size, so it goes to
        // ThrowBadAlloc() before the multiplication.
        if (count > 178956970u)
            ThrowBadAlloc();
        // The size check keeps small and large requests apart. Example: 170 nodes need 4080 bytes
        // and go to @new; 171 nodes need 4104 bytes and go to AllocateAligned. A count of 0
        // returns null without allocating.
        uint size = count * 24u;
        void* memory;
        if (size >= 4096u)
            memory = AllocateAligned(size);
        else if (size != 0u)
            memory = @new(size);
        else
            memory = null;
        return (std.ListNode*)memory;
    }

    /// <summary>
    /// Dictionary storage is freed the same way as map storage, through the pointer at offset 4 of
    /// the block.
    /// </summary>
    internal unsafe static void DisposeDictStorage(std.DictStorage* storage)
    {
        FreeBlock((std.BlockStorage*)storage);
    }

    internal unsafe static void FreeBlock(std.BlockStorage* block)
    {
        // The block's memory pointer sits at offset 4. Null means nothing was allocated, and the
        // delete is skipped.
        void* memory = *(void**)((byte*)block + 4);
        if (memory != null)
            delete(memory, 24u);
    }

    #endregion

    #region class CWPFWndRef

    // PURPOSE:		Get the value currently being referenced.
    [System.Security.SecuritySafeCritical]
    internal unsafe static WndRef GetWndRefTarget(ComponentRootHost* cookie)
    {
        // The cookie holds a GC handle as a 32-bit int, and its target is cast to WndRef. A null
        // target returns null; a target of another type makes the cast throw InvalidCastException.
        IntPtr h = new IntPtr(*(int*)cookie);
        GCHandle handle = (GCHandle)h;
        return (WndRef)handle.Target;
    }

    // PURPOSE:		Set a new value to be referenced.
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static ComponentRootHost* SetWndRefTarget(ComponentRootHost* cookie, WndRef t)
    {
        // Only the target of the existing handle is replaced; the handle and the int stored in the
        // cookie stay unchanged. The same cookie pointer is returned.
        IntPtr h = new IntPtr(*(int*)cookie);
        GCHandle handle = (GCHandle)h;
        handle.Target = t;
        return cookie;
    }

    #endregion

    #region class CWPFManipulationCompletedEvent

    /// <summary>
    /// Each Forward method passes its specific event record to DispatchNativeEvent as a CWPFEvent.
    /// The pointer cast only reinterprets the address, so each specific record has to begin with
    /// the CWPFEvent layout.
    /// </summary>
    internal unsafe static void ForwardManipulationCompleted(CWPFManipulationCompletedEvent* el)
    {
        DispatchNativeEvent((CWPFEvent*)el);
    }

    #endregion

    #region class CWPFManipulationDeltaEvent

    internal unsafe static void ForwardManipulationDelta(CWPFManipulationDeltaEvent* el)
    {
        DispatchNativeEvent((CWPFEvent*)el);
    }

    #endregion

    #region class CWPFManipulationStartingEvent

    internal unsafe static void ForwardManipulationStarting(CWPFManipulationStartingEvent* el)
    {
        DispatchNativeEvent((CWPFEvent*)el);
    }

    #endregion

    #region class CWPFCGButtonClickedEvent

    internal unsafe static void ForwardButtonClicked(CWPFCGButtonClickedEvent* el)
    {
        DispatchNativeEvent((CWPFEvent*)el);
    }

    #endregion

    #region class CWPFInputEvent

    internal unsafe static void ForwardInputEvent(CWPFInputEvent* el)
    {
        DispatchNativeEvent((CWPFEvent*)el);
    }

    #endregion

    /// <summary>
    /// Calls kernel32's ExitProcess with exit code 1. The process ends inside the call, and control
    /// never returns to the caller.
    /// </summary>
    internal static void ExitWithFailure()
    {
        ExitProcess(1u);
    }

    internal unsafe static bool ConfirmEvent(CWPFEvent* e)
    {
        // Ignores the event and returns true in every case.
        return true;
    }

    internal unsafe static bool GetRoutedEventHandled(CWPFRoutedEvent* el)
    {
        // Every event record keeps its args handle at offset 4. The args must be RoutedEventArgs:
        // for any other type, 'as' yields null and reading Handled throws NullReferenceException.
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as RoutedEventArgs;
        return args.Handled;
    }

    internal unsafe static void SetRoutedEventHandled(CWPFRoutedEvent* el, bool value)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as RoutedEventArgs;
        args.Handled = value;
    }

    /// <summary>
    /// Checks the clicked element's type in a fixed order: CGButton, CheckBox, TextBlock, CGImage,
    /// then Xceed Cell. The first match decides the result. For the four bound element types, the
    /// result is false when the element has no binding, and otherwise true only when the row index
    /// is not negative. Row and column can be written even when false is returned. Example: a
    /// TextBlock whose Text binding path is "3", inside a row at matrix index 2, gives col 3, row 2
    /// and true.
    /// </summary>
    internal unsafe static bool IsClickOnRowOrCell(CWPFRoutedEvent* el, CWPFMatrixBase* matrix, int* row, int* col)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as RoutedEventArgs;
        {
            var ele = args.OriginalSource as CGButton;
            if (ele != null)
            {
                Binding b;
                // For a CGButton, the Visibility binding is used if one exists; otherwise the
                // Image binding is used.
                b = BindingOperations.GetBinding(ele, CGButton.VisibilityProperty); if (b == null) b = BindingOperations.GetBinding(ele, CGButton.ImageProperty);
                if (DoGetClickRowAndCol(b, ele, matrix, row, col))
                    return 0 <= *row;
                return false;
            }
        }

        {
            var ele = args.OriginalSource as CheckBox;
            if (ele != null)
            {
                if (DoGetClickRowAndCol(BindingOperations.GetBinding(ele, CheckBox.IsCheckedProperty), ele, matrix, row, col))
                    return 0 <= *row;
                return false;
            }
        }

        {
            var ele = args.OriginalSource as TextBlock;
            if (ele != null)
            {
                if (DoGetClickRowAndCol(BindingOperations.GetBinding(ele, TextBlock.TextProperty), ele, matrix, row, col))
                    return 0 <= *row;
                return false;
            }
        }

        {
            var ele = args.OriginalSource as CGImage;
            if (ele != null)
            {
                if (DoGetClickRowAndCol(BindingOperations.GetBinding(ele, CGImage.ImageProperty), ele, matrix, row, col))
                    return 0 <= *row;
                return false;
            }
        }

        {
            if (args.OriginalSource is Xceed.Wpf.DataGrid.Cell cell)
            {
                // The Cell overload already returns false for a negative row, so its true result
                // is passed straight through.
                if (DoGetClickRowAndCol(cell, matrix, row, col))
                    return true;
            }
        }
        return false;
    }

    internal unsafe static int GetMenuItemRowIndex(CWPFRoutedEvent* el, CWPFMatrixBase* matrix)
    {
        // Returns the matrix index of the row reference held in the clicked MenuItem's
        // DataContext. Returns -1 when the source is not a MenuItem or its context is not a
        // CWPFMatrixRowRef.
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as RoutedEventArgs;
        {
            if (args.OriginalSource is MenuItem mi)
            {
                if (mi.DataContext is CWPFMatrixRowRef r)
                    return IndexOfRowRef(matrix, r);
            }
        }
        return -1;
    }

    #region class CWPFContextMenu

    internal unsafe static int GetContextMenuItemIndex(CWPFRoutedEvent* el, CWPFContextMenu* menu)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as RoutedEventArgs;
        {
            if (args.OriginalSource is MenuItem mi)
            {
                // The native context menu keeps its control reference at offset 28, and
                // netFrameworkElement_get turns it into the WPF element. ItemCollection.IndexOf
                // returns -1 for an item it does not hold.
                var c = netFrameworkElement_get((NativeControlRef*)((byte*)menu + 28)) as ContextMenu;
                var coll = c.Items;
                if (coll != null)
                    return coll.IndexOf(mi);
            }
        }
        return -1;
    }

    #endregion

    internal unsafe static int GetClickedColumnIndex(CWPFRoutedEvent* el)
    {
        // A click on a GridView column header returns that column's position in the Columns of the
        // ListView that raised the event. Any other source gives -1.
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as RoutedEventArgs;
        {
            if (args.OriginalSource is GridViewColumnHeader h)
            {

                var col = h.Column;
                if (args.Source is ListView lv)
                {
                    if (lv.View is GridView list)
                    {
                        return list.Columns.IndexOf(col);
                    }
                }
            }
        }
        return -1;
    }

    internal unsafe static CWPFFrameworkElement* GetTreeViewItemForEvent(CWPFRoutedEvent* el, NativeTreeView* treeview)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as RoutedEventArgs;
        // OriginalSource is passed on whatever its type, and CreateFrameworkElementWrapper wraps
        // it for the tree view.
        return CreateFrameworkElementWrapper(treeview, args.OriginalSource);
    }

    internal unsafe static int GetEditedCellColumnIndex(CWPFExecutedCommitEditEvent* el)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as CGExecutedCommitEditEventArgs;
        {
            if (args.OriginalSource is DataGridCell cell)
            {
                // DisplayIndex is the column's current visible position, so it changes when the
                // user reorders columns.
                return cell.Column.DisplayIndex;

            }
        }
        return -1;
    }

    internal unsafe static bool IsToothSectorSelectionChange(CWPFSelectionChangedEvent* el)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as SelectionChangedEventArgs;
        if (args.OriginalSource is CGToothSectorSelector)
            return true;
        return false;
    }

    internal unsafe static int GetToothSelectionIndex(CWPFSelectionChangedEvent* el)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as SelectionChangedEventArgs;
        // The tooth number is read from the event's Source, while IsToothSectorSelectionChange and
        // GetSelectedSectorIndex test OriginalSource.
        var ot = args.Source as CGTooth;
        return ot != null ? ot.Tooth : -1;
    }

    internal unsafe static ToothSectorIndex GetSelectedSectorIndex(CWPFSelectionChangedEvent* el)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as SelectionChangedEventArgs;
        var sel = args.OriginalSource as CGToothSectorSelector;
        // A source that is not a sector selector gives -1 cast to ToothSectorIndex; otherwise the
        // selector's SelectedIndex is returned.
        return sel == null ? (ToothSectorIndex)(-1) : (ToothSectorIndex)sel.SelectedIndex;
    }

    internal unsafe static bool IsTabSelectionChange(CWPFTabSelectionChangedEvent* el)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as SelectionChangedEventArgs;
        // SelectionChanged bubbles, so a selection change in a ComboBox inside a tab arrives with
        // the ComboBox as Source and gives false here.
        var tab = args.Source as TabControl;
        return tab != null ? true : false;
    }

    internal unsafe static MouseButtonState GetLeftButtonState(CWPFMouseEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as MouseEventArgs;
            return (MouseButtonState)args.LeftButton;
        }
    }

    internal unsafe static MouseButtonState GetRightButtonState(CWPFMouseEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as MouseEventArgs;
            return (MouseButtonState)args.RightButton;
        }
    }

    internal unsafe static CWPFPoint* GetMousePosition(CWPFMouseEvent* el, CWPFPoint* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as MouseEventArgs;
            var source = args.Source;
            // The position is taken relative to the element that raised the event. X is written at
            // offset 0 and Y at offset 8 of the native point.
            var p = args.GetPosition(source as IInputElement);
            *(double*)value = p.X;
            *(double*)((byte*)value + 8) = p.Y;
            return value;
        }
    }

    internal unsafe static int GetMouseModifiers(CWPFMouseEvent* el)
    {
        // Reads the global keyboard modifier state at the time of the call, not a value stored in
        // the event; the event argument is not used.
        return (int)Keyboard.Modifiers;
    }

    internal unsafe static int GetClickCount(CWPFMouseButtonEvent* el)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as MouseButtonEventArgs;
        // ClickCount is 1 for a single click and 2 for a double click.
        return args.ClickCount;
    }

    internal unsafe static int GetClickedToothIndex(CWPFMouseButtonEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as MouseButtonEventArgs;
            var t = args.Source as CGTooth;
            if (t != null)
            {
                return t.Tooth;
            }
        }
        return -1;
    }

    internal unsafe static bool ShouldHandleDoubleClick(CWPFMouseButtonEvent* el)
    {
        {
            // Events other than MouseDoubleClick always return true. For a double click, a CGTeeth
            // source gives true. A list source gives true only when the click lies inside an item
            // container. A source that is neither list type gives true, except an Xceed
            // DataGridControl, which defers to HasDataContext. A list click outside any item falls
            // to the final check on OriginalSource.
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as MouseButtonEventArgs;
            var source = args.Source;
            if (args.RoutedEvent.Name == "MouseDoubleClick")
            {
                if (source is CGTeeth)
                    return true;
                var lb = source as ListBox;
                // ListView derives from ListBox and ListViewItem derives from ListBoxItem, so a
                // double click on a ListView item already returns true here.
                if (lb != null && CGHelper.FindAncestorOrSelf<ListBoxItem>(args.OriginalSource as DependencyObject) != null)
                    return true;
                var lv = source as ListView;
                if (lv != null && CGHelper.FindAncestorOrSelf<ListViewItem>(args.OriginalSource as DependencyObject) != null)
                    return true;
                if (lb == null && lv == null)
                {
                    if (source is Xceed.Wpf.DataGrid.DataGridControl)
                        return HasDataContext(args.OriginalSource, true);
                    return true;
                }
                return args.OriginalSource as CWPFMatrixRowRef != null;
            }
        }
        return true;
    }

    internal static System.Windows.Input.KeyEventArgs CreateKeyEventArgs(System.Windows.Forms.PreviewKeyDownEventArgs keyArgs, System.Windows.Media.Visual visual)
    {
        // The WinForms key value is a virtual-key code, and KeyFromVirtualKey converts it to a WPF
        // Key. The args get the primary keyboard device, the visual's presentation source and the
        // current tick count as their timestamp. They have no RoutedEvent set, which RaiseEvent
        // requires before the args can be raised.
        PresentationSource src = System.Windows.PresentationSource.FromVisual(visual);
        Key k = System.Windows.Input.KeyInterop.KeyFromVirtualKey(keyArgs.KeyValue);
        return new System.Windows.Input.KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice, src, Environment.TickCount, k);
    }

    internal unsafe static int GetVirtualKeyCode(CWPFKeyEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as KeyEventArgs;
            // Converts the WPF Key back to a Win32 virtual-key code, the reverse of the mapping in
            // CreateKeyEventArgs.
            return KeyInterop.VirtualKeyFromKey(args.Key);
        }
    }

    internal unsafe static int GetKeyModifiers(CWPFKeyEvent* el)
    {
        return (int)Keyboard.Modifiers;
    }

    internal unsafe static bool IsContextMenuFocusChange(CWPFKeyboardFocusChangedEvent* el)
    {
        {
            // True when keyboard focus is moving to a ContextMenu.
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as KeyboardFocusChangedEventArgs;
            return args.NewFocus is ContextMenu;
        }
    }

    internal unsafe static SystemGestureKind GetSystemGesture(CWPFStylusSystemGestureEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as StylusSystemGestureEventArgs;
            // The cast keeps the numeric value of WPF's SystemGesture.
            return (SystemGestureKind)args.SystemGesture;
        }
    }

    internal unsafe static void GetStylusGesturePosition(CWPFStylusSystemGestureEvent* el, CWPFFrameworkElement* relativTo, std.DoublePair* point)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as StylusSystemGestureEventArgs;
        // The reference element's control is read from offset 28 of its native wrapper, and the
        // position is taken relative to it.
        var e = netFrameworkElement_get((NativeControlRef*)((byte*)relativTo + 28));
        var p = args.GetPosition(e);
        *(double*)point = p.X;
        *(double*)((byte*)point + 8) = p.Y;
    }

    internal unsafe static void SetBeginEditCancel(CWPFDataGridBeginningEditEvent* el, bool value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DataGridBeginningEditEventArgs;
            // Setting Cancel to true stops the cell from entering edit mode.
            args.Cancel = value;
        }
    }

    internal unsafe static bool CanBeginEditCell(CWPFDataGridBeginningEditEvent* el, CWPFMatrixBase* matrix, int* row, int* col)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DataGridBeginningEditEventArgs;
            // Uses the grid's row and column overload, which reports success only when the row
            // belongs to the matrix.
            return DoGetClickRowAndCol(args.Row, args.Column, matrix, row, col);
        }
    }

    internal unsafe static bool CanPrepareCellForEdit(CWPFDataGridPreparingCellForEditEvent* el, CWPFMatrixBase* matrix, int* row, int* col)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DataGridPreparingCellForEditEventArgs;
            return DoGetClickRowAndCol(args.Row, args.Column, matrix, row, col);
        }
    }

    internal unsafe static bool IsCellEditCancelled(CWPFDataGridCellEditEndingEvent* el)
    {
        return (GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DataGridCellEditEndingEventArgs).Cancel;
    }

    internal unsafe static void SetCellEditCancel(CWPFDataGridCellEditEndingEvent* el, bool value)
    {
        (GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DataGridCellEditEndingEventArgs).Cancel = value;
    }

    internal unsafe static bool IsRowEditCancelled(CWPFDataGridRowEditEndingEvent* el)
    {
        // Row edit args come from a separate handle type at the same offset 4, read through
        // GetRowEditEndingArgs instead of GetEventArgs.
        return GetRowEditEndingArgs((RowEditHandle*)((byte*)el + 4)).Cancel;
    }

    internal unsafe static void SetRowEditCancel(CWPFDataGridRowEditEndingEvent* el, bool value)
    {
        GetRowEditEndingArgs((RowEditHandle*)((byte*)el + 4)).Cancel = value;
    }

    internal unsafe static void SetValidationResult(CWPFCGDataValidationEvent* el, NativeString* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as CGDataValidationEventArgs;
            // The native characters are copied into a new managed string, which passes through
            // GetCachedString before it becomes the validation result.
            args.Result = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        }
    }

    internal unsafe static bool ValidateClickedCell(CWPFCGDataValidationEvent* el, CWPFMatrixBase* matrix, int* row, int* col)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as CGDataValidationEventArgs;
            DataGridRow gridRow = null;
            DataGridColumn gridColumn = null;
            // A standard DataGrid row and column are tried first, then an Xceed cell. If neither
            // is found, the result is false.
            if (args.GetClickRowAndCol(out gridRow, out gridColumn))
                return DoGetClickRowAndCol(gridRow, gridColumn, matrix, row, col);

            Xceed.Wpf.DataGrid.Cell cell;
            if (args.GetClickCell(out cell))
                return DoGetClickRowAndCol(cell, matrix, row, col);
        }
        return false;
    }

    internal unsafe static int GetInputTimestamp(CWPFInputEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as InputEventArgs;
            // Timestamp is the input event's time in milliseconds as given by the input system.
            return args.Timestamp;
        }
    }

    internal unsafe static void SetManipulationContainer(CWPFManipulationStartingEvent* el, CWPFFrameworkElement* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationStartingEventArgs;
            var ele = netFrameworkElement_get((NativeControlRef*)((byte*)value + 28));
            // The container has to be set while ManipulationStarting is handled, since later
            // manipulation positions are reported relative to it.
            args.ManipulationContainer = ele;
        }
    }

    internal unsafe static std.DoublePair* GetManipulationOrigin(CWPFManipulationDeltaEvent* el, std.DoublePair* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationDeltaEventArgs;
            var p = args.ManipulationOrigin;
            *(double*)value = p.X;
            *(double*)((byte*)value + 8) = p.Y;
            return value;
        }
    }

    internal unsafe static std.DoublePair* GetManipulationTranslation(CWPFManipulationDeltaEvent* el, std.DoublePair* value)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationDeltaEventArgs;
        // DeltaManipulation holds only the change since the previous delta event. The
        // completed-event accessors below read the totals from TotalManipulation instead.
        var p = args.DeltaManipulation.Translation;
        *(double*)value = p.X;
        *(double*)((byte*)value + 8) = p.Y;
        return value;
    }

    internal unsafe static std.DoublePair* GetManipulationScale(CWPFManipulationDeltaEvent* el, std.DoublePair* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationDeltaEventArgs;
            // Scale is a vector of X and Y factors; 1 on both axes means no change since the last
            // delta.
            var v = args.DeltaManipulation.Scale;
            *(double*)value = v.X;
            *(double*)((byte*)value + 8) = v.Y;
            return value;
        }
    }

    internal unsafe static double GetManipulationRotation(CWPFManipulationDeltaEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationDeltaEventArgs;
            // Rotation is in degrees.
            return args.DeltaManipulation.Rotation;
        }
    }

    internal unsafe static std.DoublePair* GetTotalManipulationOrigin(CWPFManipulationCompletedEvent* el, std.DoublePair* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationCompletedEventArgs;
            var p = args.ManipulationOrigin;
            *(double*)value = p.X;
            *(double*)((byte*)value + 8) = p.Y;
            return value;
        }
    }

    internal unsafe static std.DoublePair* GetTotalManipulationTranslation(CWPFManipulationCompletedEvent* el, std.DoublePair* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationCompletedEventArgs;
            var p = args.TotalManipulation.Translation;
            *(double*)value = p.X;
            *(double*)((byte*)value + 8) = p.Y;
            return value;
        }
    }

    internal unsafe static std.DoublePair* GetTotalManipulationScale(CWPFManipulationCompletedEvent* el, std.DoublePair* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationCompletedEventArgs;
            var v = args.TotalManipulation.Scale;
            *(double*)value = v.X;
            *(double*)((byte*)value + 8) = v.Y;
            return value;
        }
    }

    internal unsafe static double GetTotalManipulationRotation(CWPFManipulationCompletedEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as ManipulationCompletedEventArgs;
            return args.TotalManipulation.Rotation;
        }
    }

    internal unsafe static ButtonClass GetButtonClass(CWPFCGButtonClickedEvent* el)
    {
        var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as CGButtonClickedEventArgs;
        // The WPF-side button class is cast straight to the native ButtonClass, keeping its
        // numeric value.
        return (ButtonClass)args.ButtonClass;
    }

    internal unsafe static int GetDragSelectedIndex(CWPFCGDragStartedEvent* el)
    {
        return (GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as CGDragStartedEventArgs).SelectedIndex;
    }

    internal unsafe static uint GetAllowedDropEffects(CWPFDragEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DragEventArgs;
            // DragDropEffects flags are passed on as their raw bits. Example: Copy with Move is 1
            // | 2 = 3.
            return (uint)args.AllowedEffects;
        }
    }

    internal unsafe static uint GetDropEffects(CWPFDragEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DragEventArgs;
            return (uint)args.Effects;
        }
    }

    internal unsafe static void SetDropEffects(CWPFDragEvent* el, uint value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DragEventArgs;
            // The native flags are cast straight back to DragDropEffects. Effects tells the drag
            // source what the drop target will do.
            args.Effects = (System.Windows.DragDropEffects)value;
        }
    }

    internal unsafe static int GetDragToothIndex(CWPFDragEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DragEventArgs;
            var t = args.Source as CGTooth;
            if (t != null)
            {
                return t.Tooth;
            }
        }
        return -1;
    }

    internal unsafe static int GetDropTargetIndex(CWPFDragEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DragEventArgs;
            // For the Xceed grid, the DataRow container around the element under the pointer is
            // mapped to its item, then to that item's index in the grid's Items. Pointing outside
            // any row gives -1.
            var g = args.Source as CGLXceedDataGrid;
            if (g != null)
            {
                var row = CGHelper.FindAncestorOrSelf<Xceed.Wpf.DataGrid.DataRow>(args.OriginalSource as DependencyObject);
                if (row != null)
                {
                    var coll = g.Items;
                    var item = g.GetItemFromContainer(row);
                    return coll.IndexOf(item);
                }
                return -1;
            }
            var lb = args.Source as ListBox;
            if (lb != null)
            {
                var listboxitem = CGHelper.FindAncestorOrSelf<ListBoxItem>(args.OriginalSource as DependencyObject);
                if (listboxitem != null)
                {
                    // IndexFromContainer returns -1 when the ListBoxItem is not a container of
                    // this ListBox.
                    var idx = lb.ItemContainerGenerator.IndexFromContainer(listboxitem);
                    return idx;
                }
            }
        }
        return -1;
    }

    internal unsafe static int GetDraggedTabIndex(CWPFDragEvent* el)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DragEventArgs;
            var tab = args.Source as TabItem;
            if (tab != null)
            {
                // Only a TabItem whose logical parent is a TabControl gives an index; the index is
                // its position in that control's Items.
                var tabcontrol = tab.Parent as TabControl;
                if (tabcontrol != null)
                {
                    return tabcontrol.Items.IndexOf(tab);
                }
            }
        }
        return -1;
    }

    internal unsafe static CWPFPoint* GetDragPosition(CWPFDragEvent* el, CWPFPoint* value, CWPFFrameworkElement* el2)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as DragEventArgs;
            var relativeTo = netFrameworkElement_get((NativeControlRef*)((byte*)el2 + 28));
            // The position is taken relative to the element wrapped by the third argument, whose
            // control reference sits at offset 28.
            var p = args.GetPosition(relativeTo);
            *(double*)value = p.X;
            *(double*)((byte*)value + 8) = p.Y;
            return value;
        }
    }

    internal unsafe static CWPFSize* GetNewSize(CWPFSizeChangedEvent* el, CWPFSize* value)
    {
        {
            var args = GetEventArgs((EventArgsHandle*)((byte*)el + 4)) as SizeChangedEventArgs;
            // Width is written at offset 0 and height at offset 8 of the native size.
            var size = args.NewSize;
            *(double*)value = size.Width;
            *(double*)((byte*)value + 8) = size.Height;
            return value;
        }
    }

    internal unsafe static int NoFilterIndex(CWPFFilterEvent* el)
    {
        // Returns -1 for every event.
        return -1;
    }

    #endregion
    /// <summary>
    /// Win32 import used by ExitWithFailure.
    /// </summary>
    [DllImport("kernel32.dll")]
    internal static extern void ExitProcess(uint uExitCode);

    /// <summary>
    /// The element's binding path is the matrix column, its data context the row.
    /// </summary>
    internal unsafe static bool DoGetClickRowAndCol(Binding binding, FrameworkElement element, CWPFMatrixBase* matrix, int* row, int* col)
    {
        // Without a binding, row and column are left untouched. Otherwise the column is parsed
        // from the path: a path of "3" gives column 3, while a non-numeric path makes
        // Convert.ToInt32 throw FormatException.
        if (binding == null)
        {
            return false;
        }
        *col = Convert.ToInt32(binding.Path.Path);
        *row = IndexOfRowRef(matrix, element.DataContext as CWPFMatrixRowRef);
        // Returns true even when the row index is negative; IsClickOnRowOrCell checks the row
        // itself.
        return true;
    }

    /// <summary>
    /// A grid column sorts by its binding path, the matrix column; the row's item is the row.
    /// </summary>
    internal unsafe static bool DoGetClickRowAndCol(DataGridRow dataGridRow, DataGridColumn column, CWPFMatrixBase* matrix, int* row, int* col)
    {
        *col = Convert.ToInt32(column.SortMemberPath);
        *row = IndexOfRowRef(matrix, dataGridRow.Item as CWPFMatrixRowRef);
        // Unlike the binding overload, this overload reports success only when IndexOfRowRef gives
        // a row index of 0 or more.
        return 0 <= *row;
    }

    /// <summary>
    /// A grid cell's field name is the matrix column; the cell counts only for a row of the matrix.
    /// </summary>
    internal unsafe static bool DoGetClickRowAndCol(Xceed.Wpf.DataGrid.Cell cell, CWPFMatrixBase* matrix, int* row, int* col)
    {
        *col = Convert.ToInt32(cell.ParentColumn.FieldName);
        *row = IndexOfRowRef(matrix, cell.DataContext as CWPFMatrixRowRef);
        // Returns false when the cell's data context is not a row of this matrix, so callers can
        // use the result directly.
        return 0 <= *row;
    }
}
