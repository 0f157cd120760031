/*
 * Mirrors native C++ objects as unmanaged structs so the bridge can read and write their fields
 * through raw pointers. Explicit-layout structs name a few members at fixed byte offsets and leave
 * the bytes between them unnamed. The many empty structs are opaque: they have no fields and serve
 * as pointer targets or as markers at an offset. A common prefix recurs in the framework element
 * and the control wrappers, while CWPFWndBase, CWPFNodeCache, CWPFDialog and CWPFEventHandler
 * describe parts that sit deeper inside a window or dialog. The data grid wrapper finds its
 * managed WPF control by passing the address of its control slot to
 * Module1.netFrameworkElement_get.
 */
using System.Runtime.InteropServices;
using NativeAtl;

// Native C++ classes that the bridge reaches only through pointers. Named members sit at the
// byte offsets (32-bit layout) that the raw reads of the same objects use.

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFFrameworkElement
{
    /// <summary>
    /// A CString is one pointer, so m_LayoutId covers bytes 24 to 27; bytes 28 to 35 have no name
    /// in this struct.
    /// </summary>
    [FieldOffset(24)] public NativeString m_LayoutId;
    /// <summary>
    /// On 32-bit this pointer covers bytes 36 to 39 and ends where m_IsVisible begins; an 8-byte
    /// pointer would reach into the flag at 40, so these offsets hold only in a 32-bit process.
    /// </summary>
    [FieldOffset(36)] public CWPFWndBase* m_Wnd;
    /// <summary>
    /// A C# bool takes one byte here, so the flag occupies offset 40 alone.
    /// </summary>
    [FieldOffset(40)] public bool m_IsVisible;
}

/// <summary>
/// The root host slot at 144 (RootHostOffset) is followed by the node cache, before the dialog's
/// handler list at 152.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFWndBase
{
    /// <summary>
    /// ComponentRootHost is an empty struct, so m_Wnd marks only the address 144; its one-byte size
    /// says nothing about the native object at that address.
    /// </summary>
    [FieldOffset(144)] public ComponentRootHost m_Wnd;
    /// <summary>
    /// m_Cache at 148 leaves four bytes before 152, where CWPFDialog places its handler list.
    /// </summary>
    [FieldOffset(148)] public CWPFNodeCache m_Cache;
}

[StructLayout(LayoutKind.Explicit)]
internal struct CWPFNodeCache
{
    /// <summary>
    /// The handle is the first and only named member, so a pointer to CWPFNodeCache and a pointer
    /// to its m_Cache are the same address.
    /// </summary>
    [FieldOffset(0)] public NodeCacheRefHandle m_Cache;
}

/// <summary>
/// The handler list at the start of an element (and at 152 in a dialog): after its vtable the
/// handle to the routed handlers added for its events, then the native events it owns.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct CWPFEventHandler
{
    /// <summary>
    /// Both members are empty structs, so only their addresses matter: &amp;m_Handlers is the
    /// list's address plus 4, and &amp;m_Events is the list's address plus 8.
    /// </summary>
    [FieldOffset(4)] public RoutedEventHandleSlot m_Handlers;
    [FieldOffset(8)] public StdVectorPtr m_Events;
}

[StructLayout(LayoutKind.Explicit)]
internal struct CWPFDialog
{
    /// <summary>
    /// A dialog names only its handler list; for a CWPFDialog* d, &amp;d-&gt;_eventHadler.m_Events
    /// is d plus 160, which is 152 plus 8.
    /// </summary>
    [FieldOffset(152)] public CWPFEventHandler _eventHadler;
}

/// <summary>
/// m_Base1 is the common wrapper layout from offset 0, m_Base0 its control slot at 28.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFCGLXceedDataGrid
{
    /// <summary>
    /// m_Base1 covers offsets 0 to 40, so m_Base0 at 28 lies inside it; CWPFFrameworkElement has no
    /// field at 28, so m_Base0 is how this struct reaches that slot.
    /// </summary>
    [FieldOffset(0)] public CWPFFrameworkElement m_Base1;
    [FieldOffset(28)] public NativeControlRef m_Base0;
    /// <summary>
    /// m_BindMatrix at 56 and m_LabelText at 60 follow the common layout; bytes 41 to 55 are
    /// unnamed.
    /// </summary>
    [FieldOffset(56)] public CWPFMatrixBase* m_BindMatrix;
    [FieldOffset(60)] public NativeString m_LabelText;

    /// <summary>
    /// Returns the managed control behind the slot at 28 as T; because as never throws, the result
    /// is null when netFrameworkElement_get returns null or an object that is not a T.
    /// </summary>
    public T WPF<T>() where T : class
    {
        // The fixed statement is required because a method on a struct cannot know whether the
        // struct lives on the managed heap; for a struct read through a native pointer p, slot is
        // simply (byte*)p + 28.
        fixed (NativeControlRef* slot = &m_Base0)
        {
            return Module1.netFrameworkElement_get(slot) as T;
        }
    }
}

[StructLayout(LayoutKind.Explicit)]
internal struct PlotControlHandle
{
    /// <summary>
    /// Names only the control slot at 28, the offset at which the wrappers below keep _o.
    /// </summary>
    [FieldOffset(28)] public NativeControlRef m_Plot;
}

internal struct NativeTreeView
{
    internal struct ItemType { }
}

/// <summary>
/// One slice of a pie series: its text at 0, value at 8, colour at 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CWPFPieSlice { }

// The wrappers below share the layout that CreateBorder writes: name 24, slot 28, window 36, flag
// 40. Their own fields follow as in the Create* functions of the same kinds: a content control's
// text at 44 (CreateButton, CreateCheckBox), a range's doubles at 48 and 56 (CreateSlider), an
// items control's children at 44 and its header at 60 (DisposePanel, CreateToolBar).
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFRadioButton
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    [FieldOffset(44)] public NativeString _content;
    /// <summary>
    /// _content at 44 is one CString covering bytes 44 to 47, so the group name follows directly at
    /// 48.
    /// </summary>
    [FieldOffset(48)] public NativeString _group;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFExpander
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    /// <summary>
    /// The header takes the offset 44 that content controls use for their text; NativeGroupBox and
    /// CWPFTabItem have the same layout.
    /// </summary>
    [FieldOffset(44)] public NativeString _header;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct NativeGroupBox
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    [FieldOffset(44)] public NativeString _header;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFTabItem
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    [FieldOffset(44)] public NativeString _header;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFToolBarTray
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    /// <summary>
    /// An empty struct, so the field marks the native collection's address at 44 and says nothing
    /// of its size.
    /// </summary>
    [FieldOffset(44)] public std.NativeChildCollection m_toolbarCollection;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFProgressBar
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    /// <summary>
    /// Two 8-byte doubles at 48 and 56 bring the struct to 64 bytes; bytes 44 to 47 stay unnamed
    /// and the doubles stay 8-byte aligned.
    /// </summary>
    [FieldOffset(48)] public double _min;
    [FieldOffset(56)] public double _max;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFScrollBar
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    /// <summary>
    /// Same range layout as CWPFProgressBar: _min at 48, _max at 56.
    /// </summary>
    [FieldOffset(48)] public double _min;
    [FieldOffset(56)] public double _max;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFScrollViewer
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    /// <summary>
    /// Two 4-byte ints side by side, horizontal at 44 and vertical at 48.
    /// </summary>
    [FieldOffset(44)] public int _horizontalScrollbarVisibility;
    [FieldOffset(48)] public int _verticalScrollbarVisibility;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFTreeViewItem
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    /// <summary>
    /// Bytes 44 to 59, the items control's children, are unnamed here; header, image and module
    /// follow as three consecutive CStrings at 60, 64 and 68.
    /// </summary>
    [FieldOffset(60)] public NativeString _header;
    [FieldOffset(64)] public NativeString _image;
    [FieldOffset(68)] public NativeString _module;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFMenuItem
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
    /// <summary>
    /// The header sits at 60 as in CWPFTreeViewItem, after the unnamed children at 44.
    /// </summary>
    [FieldOffset(60)] public NativeString _header;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFContextMenu
{
    /// <summary>
    /// As in CWPFStatusBar and NativeHwndHost, only the common prefix up to the flag at 40 is
    /// named.
    /// </summary>
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFStatusBar
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct NativeHwndHost
{
    [FieldOffset(24)] public NativeString _name;
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(36)] public CWPFWndBase* _wnd;
    [FieldOffset(40)] public bool bNameSet;
}

/// <summary>
/// The row comparison as the sort algorithms pass a large function object: a pointer to the
/// std::function (impl pointer at 36, its vtable's call entry third).
/// </summary>
internal unsafe struct LessPredicate
{
    /// <summary>
    /// The predicate holds a single pointer, 4 bytes on 32-bit, so the std::function it calls lies
    /// outside the predicate.
    /// </summary>
    public std.NativeFormatter* m_Fn;
}

/// <summary>
/// A pointer to a member function of the dialog.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ParamCallback { }

/// <summary>
/// The host's callbacks into the native program; the patient choice comes first.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct SWPFWorkflowCallbacks
{
    /// <summary>
    /// A C function pointer that takes no arguments and returns int; calling PatWahl jumps straight
    /// into native code with the cdecl convention, with no delegate or marshalling in between.
    /// </summary>
    [FieldOffset(0)] public delegate* unmanaged[Cdecl]<int> PatWahl;
}

[StructLayout(LayoutKind.Explicit)]
internal unsafe struct CWPFAxHost
{
    /// <summary>
    /// Only the control slot at 28 matches the common layout; bytes 0 to 27 and 29 to 43 are
    /// unnamed.
    /// </summary>
    [FieldOffset(28)] public NativeControlRef _o;
    [FieldOffset(44)] public AxControlHolder _host;
    /// <summary>
    /// The pointer at 48 and the int at 52 take four bytes each on 32-bit, so the named part ends
    /// at 56.
    /// </summary>
    [FieldOffset(48)] public void* m_pOcxState;
    [FieldOffset(52)] public int m_nSize;
}

/// <summary>
/// From here on every struct is empty, so sizeof gives 1 for each; they serve as pointer targets,
/// such as CWPFWndBase* above, or as markers whose offset matters and whose size does not.
/// </summary>
internal struct _SECURITY_ATTRIBUTES { }
internal struct AscendingRangeHolder { }
internal struct AxControlHolder { }
internal struct BufferBlock { }
internal struct BufferHolder { }
internal struct ButtonEvent { }
internal struct ButtonHandle { }
internal struct CArchive { }
internal struct CColorDialog { }
internal struct CDataExchange { }
internal struct CDialog { }
internal struct CDumpContext { }
internal struct CheckBoxHandle { }
internal struct CListViewMatrixSort { }
internal struct CListViewMatrixSortItem { }
internal struct CLoadLib { }
internal struct CObject { }
internal struct COleDataObject { }
internal struct ComboBoxHandle { }
internal struct ComboEvent { }
internal struct ComboOpenEvent { }
internal struct ComboTextChangedEventPtr { }
internal struct ComponentRootHost { }
internal struct CRect { }
internal struct CRuntimeClass { }
internal struct CStringVergleichMitUmlauten { }
internal struct CTaskbarProgress { }
internal struct CWPFApplication { }
internal struct CWPFBorder { }
internal struct CWPFButton { }
internal struct CWPFButtonBase { }
internal struct CWPFCanvas { }
internal struct CWPFCefJavascriptMessageReceivedEvent { }
internal struct CWPFCefWebControl { }
internal struct CWPFCGButtonClickedEvent { }
internal struct CWPFCGCalculator { }
internal struct CWPFCGDataValidationEvent { }
internal struct CWPFCGDragStartedEvent { }
internal struct CWPFCGHSVColorPicker { }
internal struct CWPFCGIconToolTip { }
internal struct CWPFCGIndexMarker { }
internal struct CWPFCGLDataGrid { }
internal struct CWPFCGLDatePicker { }
internal struct CWPFCGLTextBlock { }
internal struct CWPFCGLXceedCheckComboBox { }
internal struct CWPFCGLXceedColorPicker { }
internal struct CWPFCGMediaElement { }
internal struct CWPFCGPageGrid { }
internal struct CWPFCGTabControl { }
internal struct CWPFCGToggleButton { }
internal struct CWPFCGTrafficLight { }
internal struct CWPFCGUniformWrapPanel { }
internal struct CWPFContentControl { }
internal struct CWPFContextMenuEvent { }
internal struct CWPFControl { }
internal struct CWPFDataGridBeginningEditEvent { }
internal struct CWPFDataGridCellEditEndingEvent { }
internal struct CWPFDataGridPreparingCellForEditEvent { }
internal struct CWPFDataGridRowEditEndingEvent { }
internal struct CWPFDataRow { }
internal struct CWPFDataRowView { }
internal struct CWPFDataSet { }
internal struct CWPFDataTable { }
internal struct CWPFDataView { }
internal struct CWPFDockPanel { }
internal struct CWPFDragEvent { }
internal struct CWPFEmojiPickedEvent { }
internal struct CWPFEmojiPicker { }
internal struct CWPFEmojiTextBlock { }
internal struct CWPFEvent { }
internal struct CWPFExecutedCommitEditEvent { }
internal struct CWPFFilterEvent { }
internal struct CWPFFilterEvent2 { }
internal struct CWPFFluidWrapPanel { }
internal struct CWPFGrid { }
internal struct CWPFHeaderedContentControl { }
internal struct CWPFHeaderedItemsControl { }
internal struct CWPFInkCanvas { }
internal struct CWPFInputEvent { }
internal struct CWPFItemsControl { }
internal struct CWPFKeyboardFocusChangedEvent { }
internal struct CWPFKeyEvent { }
internal struct CWPFListLabelViewerControl { }
internal struct CWPFManipulationCompletedEvent { }
internal struct CWPFManipulationDeltaEvent { }
internal struct CWPFManipulationStartingEvent { }
public struct CWPFMatrixBase { }
internal struct CWPFMatrixRow { }
internal struct CWPFMenuBase { }
internal struct CWPFMouseButtonEvent { }
internal struct CWPFMouseEvent { }
internal struct CWPFNavigatingCancelEvent { }
internal struct CWPFNavigationEvent { }
internal struct CWPFOnRender { }
internal struct CWPFPanel { }
internal struct CWPFParamBox { }
internal struct CWPFPoint { }
internal struct CWPFProgressBox { }
internal struct CWPFRangeBase { }
internal struct CWPFRect { }
internal struct CWPFRichTextBox { }
internal struct CWPFRoutedEvent { }
internal struct CWPFRoutedPropertyChangedEventObject { }
internal struct CWPFSelectionChangedEvent { }
internal struct CWPFSelector { }
internal struct CWPFSeparator { }
internal struct CWPFSeriesCollection { }
internal struct CWPFSize { }
internal struct CWPFSizeChangedEvent { }
internal struct CWPFStackPanel { }
internal struct CWPFStrokeCollectedEvent { }
internal struct CWPFStylusSystemGestureEvent { }
internal struct CWPFSuchDialog { }
internal struct CWPFTabSelectionChangedEvent { }
internal struct CWPFTextBox { }
internal struct CWPFTextChangedEvent { }
internal struct CWPFToolTipEvent { }
internal struct CWPFUniformGrid { }
internal struct CWPFVideoCaptureElement { }
internal struct CWPFWebBrowser { }
internal struct CWPFWrapPanel { }
internal struct CWPFXceedCancelRoutedEvent { }
internal struct CWPFXceedDataGridItemEvent { }
internal struct CWPFXceedInitializingInsertionRowEvent { }
internal struct DataRowHandle { }
internal struct DataRowViewHandle { }
internal struct DataSetHandle { }
internal struct DataTableHandle { }
internal struct DataViewHandle { }
internal struct DateChangedEventPtr { }
internal struct DateChangedOwnerEventPtr { }
internal struct DescendingRangeHolder { }
internal struct DoubleChangedHandleSlot { }
internal struct DragElementSource { }
internal struct DragEventSource { }
internal struct DragStartedElementSource { }
internal struct DragStartedEventSource { }
internal struct DrawingHandleSlot { }
internal struct EmptyHolder { }
internal struct EventArgsHandle { }
internal struct ExtButtonHandle { }
internal struct GcHandleSlot { }
internal struct HandleSlot { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct IDispatch { }
internal struct ImageHandle { }
internal struct IndexAllocator { }
internal struct IntChangedHandleSlot { }
internal struct IteratorRangeHolder { }
internal struct KeyboardFocusElementSource { }
internal struct KeyboardFocusEventSource { }
internal struct KeyComparer { }
internal struct KeyElementSource { }
internal struct KeyEventPtr { }
internal struct KeyOwnerEventPtr { }
internal struct ListBoxHandle { }
internal struct MatrixBaseHandle { }
internal struct MouseButtonElementSource { }
internal struct MouseButtonEventSource { }
internal struct MouseMoveElementSource { }
internal struct MouseMoveEventSource { }
internal struct NativeBitIterator { }
internal struct NativeBitReference { }
internal struct NativeBitVector { }
internal struct NativeButtonBaseEvent { }
internal struct NativeButtonVector { }
internal struct NativeCancelEditSource { }
internal struct NativeCefEvent { }
internal struct NativeEmojiPickedEvent { }
internal struct NativeCellEditSource { }
internal struct NativeChangeEvent { }
internal struct NativeChangeHandler { }
internal struct NativeCheckBoxVector { }
internal struct NativeCheckComboBoxEvent { }
internal struct NativeClickCallback { }
internal struct NativeClickEventSource { }
internal struct NativeColorChangedGridSource { }
internal struct NativeColorChangedSource { }
internal struct NativeColorPickerEvent { }
internal struct NativeContextMenuEvent { }
internal struct NativeContextMenuSource { }
internal struct NativeControlEvent { }
internal struct NativeControlRef { }
internal struct NativeBeginningEditEvent { }
internal struct NativeCGLDataGridBeginningEditEvent { }
internal struct NativeExecutedCommitEditEvent { }
internal struct NativeCGLDataGridExecutedCommitEditEvent { }
internal struct NativeDataValidationEvent { }
internal struct NativeCGLDataGridDataValidationEvent { }
internal struct NativeXceedSelectionChangedEvent { }
internal struct NativeDataGridCancelableEditEvent { }
internal struct NativeDataGridDataValidationEvent { }
internal struct NativeDataGridInitializingInsertionRowEvent { }
internal struct NativeDataGridPreviewMouseDoubleClickEvent { }
internal struct NativeNewItemCommittedEvent { }
internal struct NativeDataGridNewItemCommittedEvent { }
internal struct NativeInitializingInsertionRowEvent { }
internal struct NativeDataGridSelectionEvent { }
internal struct NativeDocumentTitleEvent { }
internal struct NativeDraw { }
internal struct NativeManipulationCompletedEvent { }
internal struct NativeEmojiEvent { }
internal struct NativeCGButtonClickedEvent { }
internal struct NativeManipulationDeltaEvent { }
internal struct NativeManipulationStartingEvent { }
internal struct NativeRangeValueChangedEvent { }
internal struct NativeTeethSelectionChangedEvent { }
internal struct NativeDrawEvent { }
internal struct NativeExpanderEvent { }
internal struct NativeFilterEvent { }
internal struct SizeChangedEventSource { }
internal struct SizeChangedElementSource { }
internal struct ToolTipEventSource { }
internal struct ToolTipElementSource { }
internal struct StylusSystemGestureEventSource { }
internal struct StylusSystemGestureElementSource { }
internal struct NativeGcHandle { }
internal struct NativeGCHandlePointer { }
internal struct NativeGridVector { }
internal struct NativeStrokeCollectedEvent { }
internal struct NativeInkCanvasEvent { }
internal struct NativeLoadCompletedEvent { }
internal struct NativeInkStrokeEvent { }
internal struct NativeJavascriptMessageEvent { }
internal struct NativeKeyHandler { }
internal struct NativeListViewWrapper { }
internal struct NativeLoadCompletedDialogEvent { }
internal struct NativeMCComboBox { }
internal struct NativeMenuBaseEvent { }
internal struct NativeNavigatingDialogEvent { }
internal struct NativeNavigatingEvent { }
internal struct NativeNewWindow3Event { }
internal struct NativePasswordBoxEvent { }
internal struct NativePendingEvent { }
internal struct NativeRangeBaseEvent { }
internal struct NativeRichChangeHandler { }
internal struct NativeRoutedEventSource { }
internal struct NativeRowVector { }
internal struct NativeRuler { }
internal struct NativeSelectionEventSourceAlt { }
internal struct NativeSelectionSource { }
internal struct NativeSizedBuffer { }
internal struct NativeTabControlEvent { }
internal struct NativeTeethControl { }
internal struct NativeTextBlockVector { }
internal struct NativeLabeledTextBoxTextChangedEvent { }
internal struct NativeLabeledTextBoxRoutedEvent { }
internal struct NativeTextBoxVector { }
internal struct NativeTooth { }
internal struct NativeSelectedItemChangedEvent { }
internal struct NativeTreeViewSelectedItemChangedEvent { }
internal struct NativeTreeViewExpandCollapseEvent { }
internal struct NativeTreeViewHandle { }
internal struct NativeWindow { }
internal struct NativeXmlHandle { }
internal struct TreeNodeAllocator { }
internal struct NodeCacheRefHandle { }
internal struct NodeValueHeader { }
internal struct PenHandleSlot { }
internal struct ProxyBuffer { }
internal struct RoutedEventHandleSlot { }
internal struct RowEditHandle { }
internal struct SeriesHandle { }
internal struct SliderHandle { }
internal struct StdIndexVector { }
internal struct StdStringIndex { }
internal struct StdStringRangeList { }
internal struct StdTreeBase { }
internal struct StdTreeLink { }
internal struct StdTreeNode { }
internal struct StdTreeRoot { }
internal struct StdVectorDoublePairs { }
internal struct StdVectorPointers { }
internal struct StdVectorPtr { }
internal struct StdVectorRowRef { }
internal struct StdVectorVoid { }
internal struct StrictRangeHolder { }
internal struct StringListArrayHandle { }
internal struct tagMSG { }
internal struct ToggleSwitchHandle { }
internal struct ToolBarHandle { }
internal struct UnusedHolder { }
internal struct ValueRange { }
internal struct VirtualRowRefHandleSlot { }
internal struct WindowHandle { }
internal struct WpfLabel { }
internal struct WpfLabeledTextBox { }
internal struct WpfPasswordBoxProxy { }
internal struct WpfPopupNative { }
internal struct WpfTextBlock { }

namespace NativeAtl
{
    // A CString is one pointer; the code steps through arrays of them.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct NativeString { }
    /// <summary>
    /// Unlike NativeString, these have no Size, so sizeof gives 1 and pointer arithmetic on them
    /// steps one byte at a time.
    /// </summary>
    internal struct NativeString2 { }
    internal struct CTime { }
    internal struct CTimeSpan { }
}

namespace k.__l4
{
    internal struct DescendingRangeComparer { }
}

namespace k.__l5
{
    internal struct AscendingRangeComparer { }
}

namespace n.__l2
{
    /// <summary>
    /// The sort items' comparison, which holds the sort object it compares for.
    /// </summary>
    internal unsafe struct SortItemLess
    {
        /// <summary>
        /// The comparison's only state is this pointer, so copying a SortItemLess copies the
        /// pointer and both copies compare for the same sort object.
        /// </summary>
        public CListViewMatrixSort* m_This;
    }
}

namespace std
{
    /// <summary>
    /// Field-less types under the standard library's namespace name; like the global ones, they are
    /// pointer targets or offset markers.
    /// </summary>
    internal struct _Container_base0 { }
    internal struct _Value_init_tag { }
    internal struct az { }
    internal struct BlockStorage { }
    internal struct ColumnIndexVector { }
    internal struct DataRowVector { }
    internal struct DictStorage { }
    internal struct DoublePair { }
    internal struct StringAllocator { }
    internal struct StringRange { }
    internal struct TextBoxPointerAllocator { }
    internal struct forward_iterator_tag { }
    internal struct TextBlockPointerAllocator { }
    internal struct GridPointerAllocator { }
    internal struct CheckBoxPointerAllocator { }
    internal struct ButtonPointerAllocator { }
    internal struct gf { }
    internal struct IntVector { }
    internal struct IntVectorBase { }
    internal struct ListNode { }
    internal struct MapStorage { }
    internal struct NativeAlignmentAllocator { }
    internal struct NativeAllocation { }
    internal struct NativeBuffer { }
    internal struct NativeBufferBase { }
    internal struct NativeChildCollection { }
    internal struct NativeContainer { }
    internal struct NativeContainerAlt { }
    internal struct NativeFlagSlot { }
    internal struct NativeFrameworkAllocator { }
    internal struct NativeIteratorCategory { }
    internal struct NativeMap { }
    internal struct NativeMapArgument { }
    internal struct NativeNodeBuffer { }
    internal struct NativeTreeAllocator { }
    internal struct NativeTreeDestroyer { }
    internal struct NativeTreeNode { }
    internal struct NativeVector { }
    internal struct NodeAllocator { }
    internal struct NodeList { }
    internal struct NodeSink { }
    internal struct ToolBarPointerAllocator { }
    internal struct of { }
    internal struct NodeTree { }
    internal struct SortItemVector { }
    internal struct SortItemVectorBase { }
    internal struct StdGridContext { }
    internal struct StringVector { }

    [StructLayout(LayoutKind.Explicit)]
    internal struct basic_string
    {
        /// <summary>
        /// The string value starts at offset 0, so a basic_string* and a pointer to its m_Text are
        /// the same address.
        /// </summary>
        [FieldOffset(0)] public _String_val m_Text;
    }

    [StructLayout(LayoutKind.Explicit)]
    internal unsafe struct _String_val
    {
        /// <summary>
        /// As in the MSVC library, the 16 bytes from offset 0 hold the characters themselves while
        /// m_Res is below 16, and otherwise hold m_Ptr to a heap buffer; a 5-character string with
        /// m_Res 15 is read from m_Bx's own bytes, not through m_Ptr.
        /// </summary>
        [FieldOffset(0)] public _Bxty m_Bx;
        /// <summary>
        /// m_Size counts the characters without the terminating zero; m_Res is how many characters
        /// fit before a new buffer is needed.
        /// </summary>
        [FieldOffset(16)] public uint m_Size;
        [FieldOffset(20)] public uint m_Res;

        [StructLayout(LayoutKind.Explicit)]
        internal struct _Bxty
        {
            /// <summary>
            /// On 32-bit the pointer fills the first 4 of the 16 bytes; the rest of the inline
            /// buffer has no named field.
            /// </summary>
            [FieldOffset(0)] public sbyte* m_Ptr;
        }
    }
}
