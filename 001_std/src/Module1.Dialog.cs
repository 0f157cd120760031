/*
 * Connects a native dialog object to a WPF Window. The native block is read at fixed byte offsets
 * for its window handle, a reference slot, a handler list, a result, a mode and a read-only flag.
 * Most methods resolve the managed Window through the reference slot in GetDialogWindow and then
 * read or set one property, some only when the window is a CGWindow. Show, modal loop, click,
 * change and end calls go the other way, into exported native functions, and OnDialogEnd follows
 * both CloseDialog and RunModal. Event registration records each delegate in the native list
 * before attaching it to the window, and typed native events all funnel into one dispatch export.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

// CWPFDialog
unsafe internal partial class Module1
{
    /// <summary>
    /// Byte offsets into the native dialog block, which must match its layout exactly. The window
    /// handle at 32 is read as a 32-bit value for SendMessageA and PostMessageA. The slot at 144
    /// resolves to the managed CWPFDialogRef, and registered handlers are recorded at 152. The int
    /// at 180 is the result, the int at 192 is the mode, and the byte at 256 is the read-only flag.
    /// </summary>
    private const int DialogHwndOffset = 32;
    private const int DialogRefOffset = 144;
    private const int DialogEventHandlersOffset = 152;
    private const int DialogResultOffset = 180;
    private const int DialogModusOffset = 192;
    private const int DialogReadOnlyOffset = 256;
    /// <summary>
    /// CreateDialogObject allocates this many bytes; the read-only byte at offset 256 is the
    /// highest offset used here and lies inside it.
    /// </summary>
    private const uint DialogObjectSize = 264u;
    /// <summary>
    /// Offset of the control handle slot inside a native framework element; netFrameworkElement_get resolves that slot
    /// to the managed FrameworkElement.
    /// </summary>
    private const int FrameworkElementControlOffset = 28;

    /// <summary>
    /// Standard Win32 values: 0x0080 is WM_SETICON, where wParam 1 selects the big icon and 0 the
    /// small one, and 0x0111 is WM_COMMAND.
    /// </summary>
    private const uint DialogSetIconMessage = 0x0080u;
    private const uint DialogIconBig = 1u;
    private const uint DialogIconSmall = 0u;
    private const uint DialogCommandMessage = 0x0111u;
    /// <summary>
    /// A button's command id is its button class plus this base, so class 2 becomes id 10002.
    /// </summary>
    private const int DialogButtonCommandBase = 10000;

    /// <summary>
    /// Largest element count for the toolbar pointer array; 0x3FFFFFFF pointers of 4 bytes is
    /// 0xFFFFFFFC bytes, which still fits in 32 bits.
    /// </summary>
    private const uint ToolBarMaxCount = 0x3FFFFFFFu;
    private const uint ToolBarBigAllocation = 4096u;

    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static AxControlHolder* AllocHandle(AxControlHolder* holder)
    {
        // The handle starts out targeting null, and its value is kept as a 32-bit integer in the
        // holder's first word. FreeHandle rebuilds the GCHandle from that integer, so the slot
        // must not be overwritten while the handle is live.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)holder = handle.ToInt32();
        return holder;
    }

    internal static void DestroyBuffer(std.NativeChildCollection* collection)
    {
        TidyVector(collection);
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void FreeHandle(NativeControlRef* control)
    {
        // Rebuilds the GCHandle from the stored integer, frees it and zeroes the slot. Converting
        // a zero value or freeing a handle twice throws, so each slot may be freed once per
        // allocation.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)control);
        handle.Free();
        *(int*)control = 0;
    }

    [System.Security.SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static NativeControlRef* AllocHandleSlot(NativeControlRef* control)
    {
        // Same steps as AllocHandle, for a control slot; the handle targets null until its Target
        // is set.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)control = handle.ToInt32();
        return control;
    }

    /// <summary>
    /// Each Forward* method passes its typed event to DispatchNativeEvent as the common CWPFEvent; this relies on
    /// every event type starting with the CWPFEvent layout.
    /// </summary>
    internal static void ForwardEmojiPicked(CWPFEmojiPickedEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardJavascriptMessageReceived(CWPFCefJavascriptMessageReceivedEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardNavigatingCancel(CWPFNavigatingCancelEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardNavigation(CWPFNavigationEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardStrokeCollected(CWPFStrokeCollectedEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    /// <summary>
    /// This handle slot type is forwarded the same way as the typed events, so it too must begin
    /// with the CWPFEvent layout.
    /// </summary>
    internal static void ForwardEvent(DoubleChangedHandleSlot* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardMouseButton(CWPFMouseButtonEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardStylusSystemGesture(CWPFStylusSystemGestureEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardContextMenu(CWPFContextMenuEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardToolTip(CWPFToolTipEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardSizeChanged(CWPFSizeChangedEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardDrag(CWPFDragEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardCGDragStarted(CWPFCGDragStartedEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardMouse(CWPFMouseEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    internal static void ForwardKeyboardFocusChanged(CWPFKeyboardFocusChangedEvent* e)
    {
        DispatchNativeEvent((CWPFEvent*)e);
    }

    /// <summary>
    /// The body is empty: the slot and both range pointers are ignored, and nothing is freed or
    /// changed.
    /// </summary>
    internal static void NoOpDialogHook1(std.NativeFlagSlot* slot, ToolBarHandle** first, ToolBarHandle** last)
    {
    }

    internal static CWPFFrameworkElement** CopyFrameworkElements(CWPFFrameworkElement** first, CWPFFrameworkElement** last, CWPFFrameworkElement** dest)
    {
        // Both pointers must lie in one array, with last not before first. Copying 3 pointers
        // gives byteCount 12, and the returned pointer is dest + 12, just past the last copied
        // element.
        uint byteCount = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, byteCount);
        return (CWPFFrameworkElement**)((byte*)dest + byteCount);
    }

    internal static void NoOpDialogHook2(std.of* value)
    {
    }

    internal static uint GrowCapacity(std.NativeFlagSlot* vector, uint newSize)
    {
        // Current capacity in pointers, computed as the word at offset 8 minus the word at offset
        // 0, shifted right by 2. Example: 1000 and 1040 give 10, half 5, grown 15. A request for
        // 12 then returns 15, and a request for 20 returns 20.
        uint oldCapacity = (uint)(*(int*)((byte*)vector + 8) - *(int*)vector >> 2);
        uint half = oldCapacity >> 1;
        // Growth is by half the current capacity. When adding that half would pass
        // ToolBarMaxCount, the maximum is returned instead, so the sum cannot overflow 32 bits.
        if (oldCapacity > ToolBarMaxCount - half)
        {
            return ToolBarMaxCount;
        }
        uint grown = half + oldCapacity;
        return grown >= newSize ? grown : newSize;
    }

    /// <summary>
    /// Allocates room for count toolbar pointers. A zero count returns null, and counts above
    /// ToolBarMaxCount go to ThrowBadAlloc before any allocation.
    /// </summary>
    internal static ToolBarHandle** AllocToolBarArray(std.ToolBarPointerAllocator* allocator, uint count)
    {
        if (count > ToolBarMaxCount)
        {
            ThrowBadAlloc();
        }
        // Any count within ToolBarMaxCount keeps this product inside 32 bits.
        uint byteCount = count * 4u;
        void* memory;
        // 1024 pointers (4096 bytes) is the smallest request that takes the aligned path; 1023
        // pointers (4092 bytes) go to @new.
        if (byteCount >= ToolBarBigAllocation)
        {
            memory = AllocateAligned(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (ToolBarHandle**)memory;
    }

    internal static CWPFFrameworkElement** MoveFrameworkElementsBackward(CWPFFrameworkElement** first, CWPFFrameworkElement** last, CWPFFrameworkElement** dest)
    {
        // Places the range so that it ends at dest: for 3 pointers byteCount is 12 and the copy
        // starts at dest - 12. memmove tolerates overlap, so dest may lie inside the source range.
        // The start of the copied block is returned.
        uint byteCount = (uint)((byte*)last - (byte*)first);
        return (CWPFFrameworkElement**)memmove((byte*)dest - byteCount, first, byteCount);
    }

    internal static ToolBarHandle** CopyToolBars(ToolBarHandle** first, ToolBarHandle** last, ToolBarHandle** dest, std.ToolBarPointerAllocator* allocator)
    {
        // The returned end is dest plus the number of whole 4-byte pointers times 4; for 12 bytes
        // that is dest + 12.
        int byteCount = (int)((byte*)last - (byte*)first);
        memmove(dest, first, (uint)byteCount);
        return (ToolBarHandle**)((byte*)dest + (byteCount >> 2) * 4);
    }

    internal static void ClearLoadedFlag(CLoadLib* lib)
    {
        // Only the first 32-bit word of the CLoadLib is touched, and it is written only when it is
        // not already zero.
        if (*(int*)lib != 0)
        {
            *(int*)lib = 0;
        }
    }

    internal static CObject* CreateDialogObject()
    {
        // Allocates 264 bytes and runs the native constructor in them. If ConstructDialog throws,
        // the finally block frees the block before the exception propagates. If @new returned
        // null, null is returned without a free.
        CWPFDialog* memory = (CWPFDialog*)@new(DialogObjectSize);
        bool constructed = false;
        CWPFDialog* dialog;
        try
        {
            dialog = memory != null ? ConstructDialog(memory) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                FreeMemory(memory);
            }
        }
        return (CObject*)dialog;
    }

    internal static CRuntimeClass* GetRuntimeClass()
    {
        return GetDialogThisClass();
    }

    internal static void ResetRange(std.NodeTree* range)
    {
        // The same pointer serves as both sink and allocator, so DestroyNodeTree reads the head
        // node from the range's first word.
        DestroyNodeTree((std.NodeSink*)range, (std.NodeAllocator*)range);
    }

    internal static void SetDialogScale(CWPFDialog* dialog, double scale)
    {
        // A CGWindow scales itself. Any other window type, or a null window, goes to
        // ApplyLayoutScale on the native base instead.
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            window.SetScale(scale);
        }
        else
        {
            ApplyLayoutScale((CWPFWndBase*)dialog, scale);
        }
    }

    internal static void EndDialogWithResult(CWPFDialog* dialog, int res)
    {
        // Refreshes with force, then stores res before DialogResult is set, so the value is in
        // place when closing code runs. WPF throws InvalidOperationException on DialogResult when
        // the window was not shown modally; that case is traced and the window is closed directly.
        allebex.CGHelper.Refresh(GetDialogWindow(dialog), true);
        *(int*)((byte*)dialog + DialogResultOffset) = res;
        try
        {
            GetDialogWindow(dialog).DialogResult = true;
        }
        catch (InvalidOperationException ex)
        {
            allebex.CGHelper.CGWPFTrace("CWPFDialog::EndDialog", ex, res);
            GetDialogWindow(dialog).Close();
        }
    }

    /// <summary>
    /// The window is closed before OnDialogEnd runs, so OnDialogEnd always sees a window that is already closed.
    /// </summary>
    internal static void CloseDialog(CWPFDialog* dialog)
    {
        GetDialogWindow(dialog).Close();
        OnDialogEnd(dialog);
    }

    /// <summary>
    /// OnDialogEnd runs after the modal loop returns, and the loop's result is passed back unchanged.
    /// </summary>
    internal static int RunModal(CWPFDialog* dialog)
    {
        int result = RunModalLoop((NativeWindow*)dialog);
        OnDialogEnd(dialog);
        return result;
    }

    internal static void SetDialogIcons(CWPFDialog* dialog)
    {
        // Sends WM_SETICON twice to the native handle: first the big icon from the module variable
        // CGDIALOGICON, then the small one. Each variable is read as a 32-bit handle.
        SendMessageA(*(int*)((byte*)dialog + DialogHwndOffset), DialogSetIconMessage, DialogIconBig, *(int*)__imp_CGDIALOGICON);
        SendMessageA(*(int*)((byte*)dialog + DialogHwndOffset), DialogSetIconMessage, DialogIconSmall, *(int*)__imp_CGDIALOGICONSMALL);
    }

    internal static void NoOpDialogHook3(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook4(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook5(CWPFDialog* dialog, bool* cancel)
    {
    }

    internal static void NoOpDialogHook6(CWPFDialog* dialog)
    {
    }

    internal static void ShowDialogWithOwner(CWPFDialog* dialog, NativeWindow* pAlternateOwner)
    {
        // Only with no alternate owner, and when this dialog is not the main window, is the
        // default show path (ShowNativeDialog) used. Otherwise ShowNativeDialogOwned gets the alternate owner, which may be null.
        if (pAlternateOwner == null && (NativeWindow*)dialog != AfxGetMainWnd())
        {
            ShowNativeDialog((NativeWindow*)dialog, false, false);
        }
        else
        {
            ShowNativeDialogOwned((NativeWindow*)dialog, pAlternateOwner);
        }
    }

    internal static void ClearDialogUndo(CWPFDialog* dialog)
    {
        allebex.CGHelper.ClearUndo(GetDialogWindow(dialog));
    }

    internal static bool HasNoChanges(CWPFDialog* dialog, CWPFFrameworkElement* el)
    {
        // A null el is passed on as null, so NoChanges decides what a missing element means.
        // Otherwise the managed element is read from the element's control slot.
        CWPFDialogRef dialogRef = (CWPFDialogRef)GetWndRefTarget((ComponentRootHost*)((byte*)dialog + DialogRefOffset));
        FrameworkElement element;
        if (el == null)
        {
            element = null;
        }
        else
        {
            element = netFrameworkElement_get((NativeControlRef*)((byte*)el + FrameworkElementControlOffset));
        }
        return dialogRef.NoChanges(element);
    }

    /// <summary>
    /// Empties the changed set without calling OnDialogChanged, unlike SetElementChanged.
    /// </summary>
    internal static void ClearChangedElements(CWPFDialog* dialog)
    {
        ((CWPFDialogRef)GetWndRefTarget((ComponentRootHost*)((byte*)dialog + DialogRefOffset))).m_Changed.Clear();
    }

    /// <summary>
    /// Both branches resolve the same managed element, so add and remove are symmetric. HashSet
    /// ignores duplicate adds and removing an absent element. OnDialogChanged always runs after the set
    /// changes, even when the set itself did not change.
    /// </summary>
    internal static void SetElementChanged(CWPFDialog* dialog, CWPFFrameworkElement* el, bool @add)
    {
        if (@add)
        {
            HashSet<object> changed = ((CWPFDialogRef)GetWndRefTarget((ComponentRootHost*)((byte*)dialog + DialogRefOffset))).m_Changed;
            // Unlike HasNoChanges, el is dereferenced without a null check, so callers must pass a
            // real element.
            FrameworkElement element = netFrameworkElement_get((NativeControlRef*)((byte*)el + FrameworkElementControlOffset));
            changed.Add(element);
        }
        else
        {
            HashSet<object> changed = ((CWPFDialogRef)GetWndRefTarget((ComponentRootHost*)((byte*)dialog + DialogRefOffset))).m_Changed;
            FrameworkElement element = netFrameworkElement_get((NativeControlRef*)((byte*)el + FrameworkElementControlOffset));
            changed.Remove(element);
        }
        OnDialogChanged(dialog);
    }

    internal static bool IsElementChanged(CWPFDialog* dialog, CWPFFrameworkElement* el)
    {
        // Membership is tested with the same managed element object that SetElementChanged adds;
        // el must not be null.
        HashSet<object> changed = ((CWPFDialogRef)GetWndRefTarget((ComponentRootHost*)((byte*)dialog + DialogRefOffset))).m_Changed;
        FrameworkElement element = netFrameworkElement_get((NativeControlRef*)((byte*)el + FrameworkElementControlOffset));
        return changed.Contains(element);
    }

    internal static void RefreshDialog(CWPFDialog* dialog, bool force)
    {
        allebex.CGHelper.Refresh(GetDialogWindow(dialog), force);
    }

    internal static void InvalidateDialogMeasure(CWPFDialog* dialog)
    {
        GetDialogWindow(dialog).InvalidateMeasure();
    }

    internal static bool RefreshAndCheckElement(CWPFDialog* dialog, CWPFFrameworkElement* el)
    {
        // Refreshes without force first, so focus is attempted on an up-to-date window; the result
        // is whatever FocusElement reports.
        allebex.CGHelper.Refresh(GetDialogWindow(dialog), false);
        return FocusElement(el);
    }

    internal static void SwitchKeyboardLayout(CWPFDialog* dialog)
    {
        // Only a CGWindow can switch keyboards; for any other window the call does nothing.
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            window.SwitchKeyboard();
        }
    }

    internal static void SetAutoExpand(CWPFDialog* dialog, bool expand)
    {
        // As with the keyboard switch, a window that is not a CGWindow ignores the request.
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            window.AutoExpand(expand);
        }
    }

    internal static void ResetDialogLayout(CWPFDialog* dialog)
    {
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            // Both walks start at level 0. A tray that is not a FrameworkElement becomes null
            // here, and InvalidateMeasureTree then does nothing for it.
            InvalidateMeasureTree(window, 0);
            InvalidateMeasureTree(window.ButtonTray as FrameworkElement, 0);
        }
    }

    internal static void ResetWindowLayout(CWPFDialog* dialog)
    {
        // Unlike ResetDialogLayout, this works for any Window type and does not touch a button
        // tray.
        InvalidateMeasureTree(GetDialogWindow(dialog), 0);
    }

    internal static void TransformPointToDevice(CWPFDialog* dialog, double* x, double* y)
    {
        // The pair is treated as a Vector, so only the scale part of the device transform applies
        // and any offset is ignored. At 144 DPI, (10, 20) becomes (15, 30).
        Vector point = new Vector(*x, *y);
        Vector device = TransformToDevice(GetDialogWindow(dialog), point);
        *x = device.X;
        *y = device.Y;
    }

    internal static void OpenPostIts(CWPFDialog* dialog, std.ColumnIndexVector* data, bool withpat, bool @readonly)
    {
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            List<string> names = new List<string>();
            uint index = 0u;
            // The vector's word at offset 0 is taken as its begin and the word at offset 4 as its
            // end; the count is (end - begin) / 4, and begin is read again after each item. With
            // 2000 and 2012, the strings at 2000, 2004 and 2008 are converted in order.
            int begin = *(int*)data;
            while (index < (uint)(*(int*)((byte*)data + 4) - begin >> 2))
            {
                string name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)(begin + (int)(index * 4u)))));
                names.Add(name);
                index++;
                begin = *(int*)data;
            }
            window.OpenCGPostIts(names, withpat, @readonly);
        }
    }

    internal static void PostDialogCommand(CWPFDialog* dialog, CGButtonClass.ButtonClass bc)
    {
        // Posts WM_COMMAND with the low word set to the button class plus 10000, cut to 16 bits,
        // and the high word set to 1. Class 1 gives wParam 0x12711 with lParam 0. Because the
        // message is posted, the command runs later from the message queue, not before this method
        // returns.
        PostMessageA(*(int*)((byte*)dialog + DialogHwndOffset), DialogCommandMessage, (ushort)((int)bc + DialogButtonCommandBase) | 0x10000u, 0);
    }

    /// <summary>
    /// Like the other numbered hooks, the body is empty and the dialog pointer is never read.
    /// </summary>
    internal static void NoOpDialogHook7(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook8(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook9(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook10(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook11(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook12(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook13(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook14(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook15(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook16(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook17(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook18(CWPFDialog* dialog)
    {
    }

    internal static void EndDialogIfCancelKey(CWPFDialog* dialog)
    {
        // Ends with result 1 only while the Cancel button is enabled; otherwise the dialog stays
        // open and nothing is stored.
        if (IsButtonEnabled((CWPFWndBase*)dialog, CGButtonClass.ButtonClass.Cancel))
        {
            EndDialogWithResult(dialog, 1);
        }
    }

    internal static void NoOpDialogHook19(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook20(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook21(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook22(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook23(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook24(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook25(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook26(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook27(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook28(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook29(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook30(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook31(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook32(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook33(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook34(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook35(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook36(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook37(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook38(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook39(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook40(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook41(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook42(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook43(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook44(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook45(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook46(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook47(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook48(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook49(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook50(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook51(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook52(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook53(CWPFDialog* dialog)
    {
    }

    internal static void NoOpDialogHook54(CWPFDialog* dialog)
    {
    }

    internal static void SetDialogBackground(CWPFDialog* dialog, CGColor.ColorKind value)
    {
        Window window = GetDialogWindow(dialog);
        // The ColorKind value is cast straight to CGColor, so both enums must use the same
        // numbering.
        Brush brush = allebex.CGHelper.GetCGColor((allebex.CGColor)value);
        window.Background = brush;
    }

    internal static void SetDialogTitle(CWPFDialog* dialog, NativeAtl.NativeString* value)
    {
        Window window = GetDialogWindow(dialog);
        // The native characters are copied into a new managed string and passed through
        // GetCachedString before becoming the title.
        string title = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
        window.Title = title;
    }

    internal static CGVisibility.Kind GetDialogVisibility(CWPFDialog* dialog)
    {
        // The cast relies on CGVisibility.Kind sharing WPF's Visibility numbers: Visible 0, Hidden
        // 1, Collapsed 2.
        return (CGVisibility.Kind)GetDialogWindow(dialog).Visibility;
    }

    internal static void SetDialogVisibility(CWPFDialog* dialog, CGVisibility.Kind value)
    {
        GetDialogWindow(dialog).Visibility = (Visibility)value;
    }

    internal static void SetDialogMinWidth(CWPFDialog* dialog, double value)
    {
        GetDialogWindow(dialog).MinWidth = value;
    }

    internal static void SetDialogMinHeight(CWPFDialog* dialog, double value)
    {
        GetDialogWindow(dialog).MinHeight = value;
    }

    internal static void SetDialogMaxWidth(CWPFDialog* dialog, double value)
    {
        Window window = GetDialogWindow(dialog);
        // Zero means no limit: it becomes PositiveInfinity, WPF's default for MaxWidth, so passing
        // 0 removes an earlier cap. Any other value goes to WPF unchanged.
        window.MaxWidth = value == 0d ? double.PositiveInfinity : value;
    }

    internal static void SetDialogMaxHeight(CWPFDialog* dialog, double value)
    {
        Window window = GetDialogWindow(dialog);
        window.MaxHeight = value == 0d ? double.PositiveInfinity : value;
    }

    internal static void SetNoTitleBar(CWPFDialog* dialog, bool value)
    {
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            window.NoTitleBar = value;
        }
        else if (value)
        {
            // For a plain Window only true has an effect, setting WindowStyle.None. Passing false
            // leaves WindowStyle as it is and does not restore a title bar.
            GetDialogWindow(dialog).WindowStyle = WindowStyle.None;
        }
    }

    internal static CGWindowState.e GetWindowState(CWPFDialog* dialog)
    {
        // This and the setters below cast between native and WPF enums, so each native enum must
        // keep the WPF numbering.
        return (CGWindowState.e)GetDialogWindow(dialog).WindowState;
    }

    internal static void SetWindowState(CWPFDialog* dialog, CGWindowState.e value)
    {
        GetDialogWindow(dialog).WindowState = (WindowState)value;
    }

    internal static void SetResizeMode(CWPFDialog* dialog, CGResizeMode.e value)
    {
        GetDialogWindow(dialog).ResizeMode = (ResizeMode)value;
    }

    internal static void SetSizeToContent(CWPFDialog* dialog, CGSizeToContent.e value)
    {
        GetDialogWindow(dialog).SizeToContent = (SizeToContent)value;
    }

    internal static void SetWindowStartupLocation(CWPFDialog* dialog, CGWindowStartupLocation.e value)
    {
        GetDialogWindow(dialog).WindowStartupLocation = (WindowStartupLocation)value;
    }

    internal static bool IsDialogActive(CWPFDialog* dialog)
    {
        return GetDialogWindow(dialog).IsActive;
    }

    internal static bool IsTopmost(CWPFDialog* dialog)
    {
        return GetDialogWindow(dialog).Topmost;
    }

    internal static void SetTopmost(CWPFDialog* dialog, bool value)
    {
        GetDialogWindow(dialog).Topmost = value;
    }

    internal static bool IsFullScreen(CWPFDialog* dialog)
    {
        return allebex.CGHelper.GetIsFullScreen(GetDialogWindow(dialog));
    }

    internal static void SetFullScreen(CWPFDialog* dialog, bool value)
    {
        allebex.CGHelper.SetIsFullScreen(GetDialogWindow(dialog), value);
    }

    internal static void SetAllowDrop(CWPFDialog* dialog, bool value)
    {
        GetDialogWindow(dialog).AllowDrop = value;
    }

    internal static bool GetReadOnlyFlag(CWPFDialog* dialog)
    {
        // Reads the byte that SetAllFieldsReadOnly writes; any non-zero value counts as true.
        return *((byte*)dialog + DialogReadOnlyOffset) != 0;
    }

    internal static void SetAllFieldsReadOnly(CWPFDialog* dialog, bool value)
    {
        // The window's fields are changed before the flag is stored, so if AllFieldsReadOnly
        // throws, the stored flag keeps its old value.
        allebex.CGHelper.AllFieldsReadOnly(GetDialogWindow(dialog), value);
        *(bool*)((byte*)dialog + DialogReadOnlyOffset) = value;
    }

    internal static bool IsEnding(CWPFDialog* dialog)
    {
        // When the reference slot resolves to nothing, the dialog is treated as ending and true is
        // returned.
        CWPFDialogRef dialogRef = (CWPFDialogRef)GetWndRefTarget((ComponentRootHost*)((byte*)dialog + DialogRefOffset));
        if (dialogRef != null)
        {
            return dialogRef.IsEnding();
        }
        return true;
    }

    internal static void SetAutoExpandMode(CWPFDialog* dialog, CGAutoExpandMode.e value)
    {
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            window.AutoExpandMode = (allebex.CGAutoExpandMode)value;
        }
    }

    internal static bool IsExpanded(CWPFDialog* dialog)
    {
        allebex.CGWindow window = GetDialogWindow(dialog) as allebex.CGWindow;
        if (window != null)
        {
            return window.IsExpanded();
        }
        // A window that is not a CGWindow has no expansion state and is reported as expanded.
        return true;
    }

    internal static void AddCGButtonClickedHandler(CWPFDialog* dialog, NativeCGButtonClickedEvent* @event)
    {
        // The binding keeps the native event so its OnEvent can reach it. The same delegate
        // instance is recorded in the native list at offset 152 and then attached to the window.
        // AddHandler without handledEventsToo means events already marked handled do not reach it.
        allebex.CGButtonClickedEventHandler handler = new allebex.CGButtonClickedEventHandler(new CGButtonClickedEventBinding(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, allebex.CGButton.CGButtonClickedEvent, handler);
        GetDialogWindow(dialog).AddHandler(allebex.CGButton.CGButtonClickedEvent, handler);
    }

    internal static void AddStylusSystemGestureHandler(CWPFDialog* dialog, StylusSystemGestureEventSource* @event)
    {
        // Same record-then-attach pattern as the button handler, here for UIElement's stylus
        // gesture event with its own binder.
        StylusSystemGestureEventHandler handler = new StylusSystemGestureEventHandler(new StylusSystemGestureEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.StylusSystemGestureEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.StylusSystemGestureEvent, handler);
    }

    internal static void AddManipulationStartingHandler(CWPFDialog* dialog, NativeManipulationStartingEvent* @event)
    {
        EventHandler<ManipulationStartingEventArgs> handler = new EventHandler<ManipulationStartingEventArgs>(new ManipulationStartingEventBinding(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.ManipulationStartingEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.ManipulationStartingEvent, handler);
    }

    internal static void AddManipulationDeltaHandler(CWPFDialog* dialog, NativeManipulationDeltaEvent* @event)
    {
        EventHandler<ManipulationDeltaEventArgs> handler = new EventHandler<ManipulationDeltaEventArgs>(new ManipulationDeltaEventBinding(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.ManipulationDeltaEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.ManipulationDeltaEvent, handler);
    }

    internal static void AddManipulationCompletedHandler(CWPFDialog* dialog, NativeManipulationCompletedEvent* @event)
    {
        EventHandler<ManipulationCompletedEventArgs> handler = new EventHandler<ManipulationCompletedEventArgs>(new ManipulationCompletedEventBinding(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.ManipulationCompletedEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.ManipulationCompletedEvent, handler);
    }

    internal static void AddMouseDownHandler(CWPFDialog* dialog, MouseButtonEventSource* @event)
    {
        MouseButtonEventHandler handler = new MouseButtonEventHandler(new MouseButtonEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.MouseDownEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.MouseDownEvent, handler);
    }

    internal static void AddAutoExpandingHandler(CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {
        // Listens for CGWindow's auto-expanding routed event, yet it is attached to whatever
        // Window the dialog holds, CGWindow or not.
        RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, allebex.CGWindow.CGIsAutoExpandingEvent, handler);
        GetDialogWindow(dialog).AddHandler(allebex.CGWindow.CGIsAutoExpandingEvent, handler);
    }

    internal static void AddDragEnterHandler(CWPFDialog* dialog, DragEventSource* @event)
    {
        // Each drag registration builds its own binder and delegate, so enter, over, leave and
        // drop stay separate entries in the list even when they share a source.
        DragEventHandler handler = new DragEventHandler(new DragEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.DragEnterEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.DragEnterEvent, handler);
    }

    internal static void AddDragOverHandler(CWPFDialog* dialog, DragEventSource* @event)
    {
        DragEventHandler handler = new DragEventHandler(new DragEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.DragOverEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.DragOverEvent, handler);
    }

    internal static void AddDragLeaveHandler(CWPFDialog* dialog, DragEventSource* @event)
    {
        DragEventHandler handler = new DragEventHandler(new DragEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.DragLeaveEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.DragLeaveEvent, handler);
    }

    internal static void AddDropHandler(CWPFDialog* dialog, DragEventSource* @event)
    {
        DragEventHandler handler = new DragEventHandler(new DragEventBinder(@event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + DialogEventHandlersOffset), @event, UIElement.DropEvent, handler);
        GetDialogWindow(dialog).AddHandler(UIElement.DropEvent, handler);
    }

    internal static Window GetDialogWindow(CWPFDialog* dialog)
    {
        // The resolved reference is cast without a null check, so an unresolved slot makes reading
        // m_Window throw NullReferenceException.
        return ((CWPFDialogRef)GetWndRefTarget((ComponentRootHost*)((byte*)dialog + DialogRefOffset))).m_Window;
    }

    internal static MODUS GetModus(CWPFDialog* dialog)
    {
        // The 32-bit value at the mode offset is cast to MODUS with no range check.
        return (MODUS)(*(int*)((byte*)dialog + DialogModusOffset));
    }

    internal static void HandleCGButtonClicked(CWPFDialog* dialog, CWPFCGButtonClickedEvent* args)
    {
        // Extracts the button class from the event arguments and passes it to the native click
        // handler.
        OnDialogClick(dialog, GetButtonClass(args));
    }

    internal static bool HasWindow(CWPFDialog* dialog)
    {
        // A resolved reference whose m_Window is null gives false; an unresolved reference makes
        // GetDialogWindow throw instead.
        return GetDialogWindow(dialog) != null;
    }

    internal static void NoOpDialogHook55(CWPFDialog* dialog)
    {
    }

    /// <summary>
    /// Stores only the value; unlike EndDialogWithResult, it neither refreshes nor closes the
    /// window.
    /// </summary>
    internal static void SetResult(CWPFDialog* dialog, int res)
    {
        *(int*)((byte*)dialog + DialogResultOffset) = res;
    }

    internal static bool AllowClose(CWPFDialog* dialog)
    {
        // Always true here, so closing is never refused at this level.
        return true;
    }

    internal static bool AllowCancel(CWPFDialog* dialog)
    {
        return true;
    }

    internal static bool AllowApply(CWPFDialog* dialog)
    {
        return true;
    }

    internal static Rect GetScreenBounds(FrameworkElement el)
    {
        // Maps the top-left corner and the ActualWidth by ActualHeight corner to screen pixels.
        // PointToScreen throws InvalidOperationException when the element is not connected to a
        // PresentationSource.
        Point topLeft = el.PointToScreen(new Point(0d, 0d));
        Point bottomRight = el.PointToScreen(new Point(el.ActualWidth, el.ActualHeight));
        return new Rect(topLeft, bottomRight);
    }

    internal static Rect GetVisibleScreenBounds(FrameworkElement el)
    {
        // Clips the element's screen rectangle by each logical ancestor's rectangle, climbing
        // through Parent. TabItem ancestors are skipped because their rectangle is the tab header,
        // which does not cover the page shown by the TabControl. Example: an element 200 wide
        // inside a parent 120 wide yields the 120-wide overlap.
        Rect bounds = GetScreenBounds(el);
        FrameworkElement parent = el.Parent as FrameworkElement;
        while (parent != null)
        {
            if (!(parent is TabItem))
            {
                bounds.Intersect(GetScreenBounds(parent));
                // Once the intersection is empty no further ancestor can widen it, so the walk
                // stops and Rect.Empty is returned.
                if (bounds.IsEmpty)
                {
                    break;
                }
            }
            parent = parent.Parent as FrameworkElement;
        }
        return bounds;
    }

    internal static void NoOpDialogHook56(CWPFDialog* dialog, sbyte* sMsg, int lMsg)
    {
    }
    [DllImport("kernel32.dll")]
    private static extern IntPtr GetModuleHandleA(string lpModuleName);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

    /// <summary>
    /// The dialog icons are variables of the native module; these are their addresses.
    /// </summary>
    private static void* __imp_CGDIALOGICON => (void*)GetProcAddress(GetModuleHandleA("cgwpfcpp.dll"), "CGDIALOGICON");
    /// <summary>
    /// Each read looks up the module and the exported variable again; the address is not cached.
    /// </summary>
    private static void* __imp_CGDIALOGICONSMALL => (void*)GetProcAddress(GetModuleHandleA("cgwpfcpp.dll"), "CGDIALOGICONSMALL");

    [DllImport("cgwpfcpp.dll", EntryPoint = "AfxGetMainWnd", CallingConvention = CallingConvention.Cdecl)]
    internal static extern NativeWindow* AfxGetMainWnd();

    /// <summary>
    /// Hands an event to the native sink it was bound for.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFEvent_Dispatch", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DispatchNativeEvent(CWPFEvent* e);

    /// <summary>
    /// Called after every add or remove in SetElementChanged, whether or not the set actually
    /// changed.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_OnChanged", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OnDialogChanged(CWPFDialog* dialog);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_OnClick", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OnDialogClick(CWPFDialog* dialog, ButtonClass bc);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_OnSourceInitialized", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CWPFDialog_OnSourceInitialized(CWPFDialog* dialog, WindowHandle* hwnd);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_OnContentRendered", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CWPFDialog_OnContentRendered(CWPFDialog* dialog);

    /// <summary>
    /// True when the native dialog refuses to close.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_OnClosing", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CWPFDialog_OnClosing(CWPFDialog* dialog);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_OnClosed", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CWPFDialog_OnClosed(CWPFDialog* dialog);

    /// <summary>
    /// Runs the native constructor in the memory that CreateDialogObject supplies and returns the
    /// constructed object.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_Construct", CallingConvention = CallingConvention.Cdecl)]
    internal static extern CWPFDialog* ConstructDialog(CWPFDialog* memory);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_GetThisClass", CallingConvention = CallingConvention.Cdecl)]
    internal static extern CRuntimeClass* GetDialogThisClass();

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_OnEnd", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void OnDialogEnd(CWPFDialog* dialog);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_Show", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ShowNativeDialog(NativeWindow* dialog, [MarshalAs(UnmanagedType.U1)] bool flag1, [MarshalAs(UnmanagedType.U1)] bool flag2);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_ShowOwned", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ShowNativeDialogOwned(NativeWindow* dialog, NativeWindow* pAlternateOwner);

    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFDialog_RunModalLoop", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int RunModalLoop(NativeWindow* dialog);

    /// <summary>
    /// Frees the node tree (24-byte nodes) and its head.
    /// </summary>
    internal static void DestroyNodeTree(std.NodeSink* sink, std.NodeAllocator* allocator)
    {
        // The sink's first word is the head node, and the head's word at offset 4 is the first
        // node handed to DestroyNodes. The 24-byte head is deleted only after its nodes are gone.
        std.ListNode* head = *(std.ListNode**)sink;
        DestroyNodes(sink, allocator, *(std.ListNode**)((byte*)head + 4));
        delete(head, 24u);
    }

    /// <summary>
    /// Makes the element and its logical descendants measure anew; level is the depth of the walk.
    /// Template parts such as the button tray are not logical children and are reset on their own.
    /// </summary>
    internal static void InvalidateMeasureTree(FrameworkElement element, int level)
    {
        if (element != null)
        {
            // Children that are not FrameworkElements, such as plain strings, become null and end
            // that branch. level grows by one for each step down.
            element.InvalidateMeasure();
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                InvalidateMeasureTree(child as FrameworkElement, level + 1);
            }
        }
    }

    internal static Vector TransformToDevice(Window window, Vector point)
    {
        // PresentationSource.FromVisual returns null for a window that has no source yet, so the
        // window must already be shown.
        return PresentationSource.FromVisual(window).CompositionTarget.TransformToDevice.Transform(point);
    }
}
#pragma warning restore 1591
