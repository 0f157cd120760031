/*
 * Connects native control wrappers to WPF list boxes, list views and data grids. Each entry point
 * takes a raw wrapper pointer, reads the NativeControlRef stored 28 bytes into it, fetches the WPF
 * element through netFrameworkElement_get and casts it to the control type it expects. Native
 * strings are turned into managed strings and passed through GetCachedString before they become
 * names, labels, headers or tooltips. The Initialize methods create the control, so they must run
 * before any other call on the same wrapper. The ItemsSource binders record the bound matrix
 * pointer at offset 56, and every column binds to a row member whose path is the matrix column
 * number.
 */
using System;

internal partial class Module1
{
  /// <summary>
  /// Sets the list box caption. An empty native string clears LabelText to null instead of setting
  /// an empty caption, so callers can remove a label by passing an empty value.
  /// </summary>
  static internal unsafe void SetListBoxLabel(ListBoxHandle* @ref, NativeAtl.NativeString* value)
  {
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)value))
    {
      (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListBox).LabelText = null;
      return;
    }
    // Non-empty text is copied into a managed string and routed through GetCachedString, so
    // repeated labels can share one instance.
    var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
    var listBox = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListBox);
    listBox.LabelText = stringCached;
  }

  /// <summary>
  /// Reads the flag straight from the WPF control, so the result reflects any later changes made on
  /// the managed side.
  /// </summary>
  static internal unsafe bool GetListBoxMandatory(ListBoxHandle* @ref)
  {
    return (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListBox).IsMandatory;
  }

  static internal unsafe void SetListBoxMandatory(ListBoxHandle* @ref, bool value)
  {
    (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListBox).IsMandatory = value;
  }

  /// <summary>
  /// The numeric value is cast directly to WPF SelectionMode, so SelectionKind must follow its
  /// numbering: 0 Single, 1 Multiple, 2 Extended.
  /// </summary>
  static internal unsafe void SetListBoxSelectionMode(ListBoxHandle* @ref, SelectionKind value)
  {
    (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListBox).SelectionMode = (System.Windows.Controls.SelectionMode)value;
  }

  /// <summary>
  /// Creates the CGLListView for this wrapper, names it and applies its label. It always returns
  /// true, and it must run before any other ListView method, since those methods read the control
  /// back through offset 28.
  /// </summary>
  static internal unsafe bool InitializeListView(NativeListViewWrapper* @ref, CWPFWndBase* wnd)
  {
    *(CWPFWndBase**)((nint)@ref + 36) = wnd;
    // Points into the wrapper itself, so the stored reference lives as long as the native wrapper
    // does.
    var wo = (NativeControlRef*)((nint)@ref + 28);
    // The control must be stored in the reference before netFrameworkElement_get can read it back below.
    netFrameworkElement_set(wo, new allebex.CGLListView());
    var fe = netFrameworkElement_get(wo);
    // The element Name comes from the native string at offset 24 and is set without an emptiness
    // check.
    var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)@ref + 24))));
    fe.Name = stringCached;
    *(sbyte*)((nint)@ref + 40) = 1;
    // The list view reads its label from offset 64, while InitializeDataGrid reads from offset 60,
    // so the two wrapper layouts differ here.
    var label = (NativeAtl.NativeString2*)((nint)@ref + 64);
    // With an empty label the LabelText property is not touched and keeps the control's default
    // value.
    if (IsNativeStringEmpty(label) == false)
    {
      var labelText = GetCachedString(new string(GetNativeStringChars(label)));
      var listView = (netFrameworkElement_get(wo) as allebex.CGLListView);
      listView.LabelText = labelText;
    }
    return true;
  }

  /// <summary>
  /// Binds the list view rows to the matrix through GetRowsRef, or removes the ItemsSource binding
  /// when the matrix is null. In both cases the pointer is stored at offset 56, so null is recorded
  /// as well.
  /// </summary>
  static internal unsafe void BindListViewItemsSource(NativeListViewWrapper* @ref, CWPFMatrixBase* matrix)
  {
    if (matrix == null)
    {
      var itemsSourceProperty = System.Windows.Controls.ItemsControl.ItemsSourceProperty;
      // ClearBinding removes only a binding on ItemsSource, which is how the else branch attaches
      // the rows.
      System.Windows.Data.BindingOperations.ClearBinding(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), itemsSourceProperty);
    }
    else
    {
      // A Binding with no Path and an explicit Source makes ItemsSource the rows object itself.
      var binding = new System.Windows.Data.Binding();
      var rows = GetRowsRef(matrix);
      binding.Source = rows;
      var element = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28));
      var itemsSourceProperty = System.Windows.Controls.ItemsControl.ItemsSourceProperty;
      element.SetBinding(itemsSourceProperty, binding);
    }
    *(CWPFMatrixBase**)((nint)@ref + 56) = matrix;
  }

  /// <summary>
  /// Follows the same steps as BindListViewItemsSource, but takes the rows from GetRowsList instead
  /// of GetRowsRef.
  /// </summary>
  static internal unsafe void BindListViewItemsSourceAlternate(NativeListViewWrapper* @ref, CWPFMatrixBase* matrix)
  {
    if (matrix == null)
    {
      var itemsSourceProperty = System.Windows.Controls.ItemsControl.ItemsSourceProperty;
      System.Windows.Data.BindingOperations.ClearBinding(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), itemsSourceProperty);
    }
    else
    {
      var binding = new System.Windows.Data.Binding();
      var rows = GetRowsList(matrix);
      binding.Source = rows;
      var element = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28));
      var itemsSourceProperty = System.Windows.Controls.ItemsControl.ItemsSourceProperty;
      element.SetBinding(itemsSourceProperty, binding);
    }
    *(CWPFMatrixBase**)((nint)@ref + 56) = matrix;
  }

  /// <summary>
  /// Adds a tooltip to a GridView column header by adding a ToolTip setter to its
  /// HeaderContainerStyle. With an empty tooltip nothing changes, so a tooltip set earlier stays in
  /// place.
  /// </summary>
  static internal unsafe void AddHeaderTooltipStyle(System.Windows.FrameworkElement @ref, System.Windows.Controls.GridViewColumn column, NativeAtl.NativeString* tooltip)
  {
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)tooltip) == false)
    {
      var headerContainerStyle = column.HeaderContainerStyle;
      // WPF seals a style once it is in use, and a sealed setter collection throws on Add. In that
      // case, and when the column has no style, a fresh style is built.
      if (headerContainerStyle == null || headerContainerStyle.Setters.IsSealed)
      {
        // The new style uses the element's resolved GridViewColumnHeader style as its base, so
        // theme look is kept. Setters on the column's previous sealed style are not carried over.
        var baseStyle = (System.Windows.Style)@ref.TryFindResource(typeof(System.Windows.Controls.GridViewColumnHeader));
        var newStyle = new System.Windows.Style(typeof(System.Windows.Controls.GridViewColumnHeader), baseStyle);
        headerContainerStyle = newStyle;
      }
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)tooltip)));
      var setter = new System.Windows.Setter(System.Windows.FrameworkElement.ToolTipProperty, stringCached);
      // When the existing style is unsealed, it is modified in place. Each call adds one more
      // ToolTip setter to that style.
      headerContainerStyle.Setters.Add(setter);
      // Assigning the style back is needed for the freshly built style and is harmless for the
      // in-place case.
      column.HeaderContainerStyle = headerContainerStyle;
    }
  }

  /// <summary>
  /// Appends a text column to the list view's GridView. Every Add* column method follows this
  /// pattern: a binding on the matrix column, an optional header, a tooltip and an append at the
  /// end of Columns.
  /// </summary>
  static internal unsafe void AddGridViewTextColumn(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, AlignmentKind halign, NativeAtl.NativeString* tooltip)
  {
    // The binding path is the column number in decimal text, so matrixcol 3 binds each row's
    // member named "3".
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    // The AlignmentKind value is cast numerically to HorizontalAlignment: 0 Left, 1 Center, 2
    // Right, 3 Stretch.
    var column = new allebex.CGGridViewTextBlockColumn((System.Windows.HorizontalAlignment)halign);
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    // Assumes the control's View is a GridView. The added column lands at index Columns.Count,
    // which is the index later used by SetGridViewColumnHeader and RemoveGridViewColumn.
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Same as AddGridViewTextColumn, but builds a CGGridViewTextBlockColumn2 with the given
  /// alignment.
  /// </summary>
  static internal unsafe void AddGridViewTextColumnAligned(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, AlignmentKind halign, NativeAtl.NativeString* tooltip)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGGridViewTextBlockColumn2((System.Windows.HorizontalAlignment)halign);
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Adds a CGGridViewCheckBoxColumn whose DisplayMemberBinding points at the given matrix column.
  /// It takes no alignment argument.
  /// </summary>
  static internal unsafe void AddGridViewCheckBoxColumn(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, NativeAtl.NativeString* tooltip)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGGridViewCheckBoxColumn();
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Adds a button column. Unlike the title and tooltip, text2 is converted without an emptiness
  /// check and is always assigned to Text2.
  /// </summary>
  static internal unsafe void AddGridViewButtonColumn(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, NativeAtl.NativeString* text2, NativeAtl.NativeString* tooltip)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGGridViewCGButtonColumn();
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    column.Text2 = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)text2)));
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Adds an image column. Module is assigned only for a non-empty string, so an empty one leaves
  /// the column's default Module untouched.
  /// </summary>
  static internal unsafe void AddGridViewImageColumn(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, NativeAtl.NativeString* module, NativeAtl.NativeString* tooltip)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGGridViewCGImageColumn();
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)module) == false)
    {
      column.Module = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)module)));
    }
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Adds a CGGridViewCGIndexMarkerColumn bound to the given matrix column, with the usual optional
  /// header and tooltip.
  /// </summary>
  static internal unsafe void AddGridViewIndexMarkerColumn(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, NativeAtl.NativeString* tooltip)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGGridViewCGIndexMarkerColumn();
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Adds a CGGridViewBorderColumn in the same way as the other GridView column adders.
  /// </summary>
  static internal unsafe void AddGridViewBorderColumn(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, NativeAtl.NativeString* tooltip)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGGridViewBorderColumn();
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Adds a CGGridViewEmojiColumn in the same way as the other GridView column adders.
  /// </summary>
  static internal unsafe void AddGridViewEmojiColumn(NativeListViewWrapper* @ref, NativeAtl.NativeString* title, int matrixcol, NativeAtl.NativeString* tooltip)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGGridViewEmojiColumn();
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)title) == false)
    {
      var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.Header = stringCached;
    }
    column.DisplayMemberBinding = binding;
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), column, tooltip);
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Add(column);
  }

  /// <summary>
  /// Renames the GridView column at the given Columns index. The title is applied even when it is
  /// empty, unlike the Add* methods, which skip empty titles.
  /// </summary>
  static internal unsafe void SetGridViewColumnHeader(NativeListViewWrapper* @ref, int column, NativeAtl.NativeString* title)
  {
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    // The index is the position in Columns, counting any columns removed earlier. An index outside
    // 0..Count-1 throws ArgumentOutOfRangeException.
    var gridViewColumn = (view as System.Windows.Controls.GridView).Columns[column];
    var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
    gridViewColumn.Header = stringCached;
  }

  /// <summary>
  /// Reapplies a tooltip to an existing column through AddHeaderTooltipStyle. An empty tooltip
  /// leaves the current one in place and does not remove it.
  /// </summary>
  static internal unsafe void RefreshGridViewColumnTooltip(NativeListViewWrapper* @ref, int column, NativeAtl.NativeString* tooltip)
  {
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    var gridViewColumn = (view as System.Windows.Controls.GridView).Columns[column];
    AddHeaderTooltipStyle(netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)), gridViewColumn, tooltip);
  }

  /// <summary>
  /// Removes all GridView columns. Matrix bindings and the stored matrix pointer are left
  /// unchanged.
  /// </summary>
  static internal unsafe void ClearGridViewColumns(NativeListViewWrapper* @ref)
  {
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.Clear();
  }

  /// <summary>
  /// Removing a column shifts every later index down by one. For example, after RemoveAt(1) the
  /// column that was at 2 is addressed as 1.
  /// </summary>
  static internal unsafe void RemoveGridViewColumn(NativeListViewWrapper* @ref, int column)
  {
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    (view as System.Windows.Controls.GridView).Columns.RemoveAt(column);
  }

  /// <summary>
  /// Ties the foreground of each ListViewItem to the given matrix column. The item container type
  /// tells the helper which element type the binding applies to.
  /// </summary>
  static internal unsafe void BindListViewForegroundToColumn(NativeListViewWrapper* @ref, int col)
  {
    var listView = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView;
    var itemType = typeof(System.Windows.Controls.ListViewItem);
    BindCGColorToColumn(System.Windows.Controls.Control.ForegroundProperty, col, listView, itemType);
  }

  /// <summary>
  /// Same pattern as the foreground binding, but for Background, and through
  /// BindCGListBoxColorToColumn.
  /// </summary>
  static internal unsafe void BindListViewBackgroundToColumn(NativeListViewWrapper* @ref, int col)
  {
    var element = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28));
    var itemType = typeof(System.Windows.Controls.ListViewItem);
    BindCGListBoxColorToColumn(System.Windows.Controls.Control.BackgroundProperty, col, element, itemType);
  }

  /// <summary>
  /// Binds each ListViewItem's ToolTip to the given matrix column, passing null as the final
  /// argument of BindPropertyToColumn.
  /// </summary>
  static internal unsafe void BindListViewToolTipToColumn(NativeListViewWrapper* @ref, int col)
  {
    var element = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28));
    var itemType = typeof(System.Windows.Controls.ListViewItem);
    BindPropertyToColumn(System.Windows.FrameworkElement.ToolTipProperty, col, element, itemType, null);
  }

  /// <summary>
  /// Queues CGHelper.AutoSizeGridViewColumns instead of calling it, so the list view is sized later
  /// rather than during this call.
  /// </summary>
  static internal unsafe void AutoSizeListViewColumnsAsync(NativeListViewWrapper* @ref)
  {
    // CurrentDispatcher belongs to the calling thread, so this must be called on the thread that
    // owns the list view.
    var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
    System.Action<System.Windows.Controls.ListView> action;
    var listView = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView;
    action = allebex.CGHelper.AutoSizeGridViewColumns;
    // Background priority runs after pending layout and render work, so column widths are measured
    // against realized content.
    dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, action, listView);
  }

  static internal unsafe void ResizeListViewColumnAsync(NativeListViewWrapper* @ref, int column)
  {
    var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
    // The boxed column number becomes the action's second argument through the params array. For
    // example, column 2 runs ResizeGridViewColumn(listView, 2).
    var args = new object[] { column };
    System.Action<System.Windows.Controls.ListView, int> action;
    var listView = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView;
    action = allebex.CGHelper.ResizeGridViewColumn;
    dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, action, listView, args);
  }

  /// <summary>
  /// The same pointer is passed both as the destroyer and as the allocator argument of
  /// TidyNativeTree.
  /// </summary>
  static internal unsafe void TidyGridContext(std.StdGridContext* context)
  {
    TidyNativeTree((std.NativeTreeDestroyer*)context, (std.NativeTreeAllocator*)context);
  }

  /// <summary>
  /// Same rule as SetListBoxLabel: an empty value clears LabelText to null, and any other value is
  /// cached and assigned.
  /// </summary>
  static internal unsafe void SetListViewLabel(NativeListViewWrapper* @ref, NativeAtl.NativeString* value)
  {
    if (IsNativeStringEmpty((NativeAtl.NativeString2*)value))
    {
      (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView).LabelText = null;
      return;
    }
    var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView);
    listView.LabelText = stringCached;
  }

  static internal unsafe bool GetListViewMandatory(NativeListViewWrapper* @ref)
  {
    return (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView).IsMandatory;
  }

  static internal unsafe void SetListViewMandatory(NativeListViewWrapper* @ref, bool value)
  {
    (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView).IsMandatory = value;
  }

  /// <summary>
  /// The cast to WPF SelectionMode relies on SelectionKind using the same numbers: 0 Single, 1
  /// Multiple, 2 Extended.
  /// </summary>
  static internal unsafe void SetListViewSelectionMode(NativeListViewWrapper* @ref, SelectionKind value)
  {
    (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView).SelectionMode = (System.Windows.Controls.SelectionMode)value;
  }

  /// <summary>
  /// Passes the member number straight to KeySearchMember without any range check.
  /// </summary>
  static internal unsafe void SetListViewKeySearchMember(NativeListViewWrapper* @ref, int value)
  {
    (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView).KeySearchMember = value;
  }

  static internal unsafe void SetListViewColumnVisible(NativeListViewWrapper* @ref, int index, bool value)
  {
    var listView = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView) as System.Windows.Controls.ListView;
    var view = listView.View;
    // Columns that are not CGGridViewColumn cannot be hidden through IsVisible, so they are
    // skipped silently.
    var column = (view as System.Windows.Controls.GridView).Columns[index] as allebex.CGGridViewColumn;
    if (column != null)
      column.IsVisible = value;
  }

  static internal unsafe void SubscribeListViewClick(NativeListViewWrapper* @ref, NativeRoutedEventSource* @event)
  {
    // The handler is first passed to RegisterEventHandler with the event source, and then attached to the list view
    // for ButtonBase.ClickEvent. Because Click bubbles, clicks on buttons inside rows reach this
    // handler.
    var eventhandler = new System.Windows.RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
    // The wrapper pointer is reinterpreted as a CWPFEventHandler for the registration call.
    RegisterEventHandler((CWPFEventHandler*)@ref, (void*)@event, System.Windows.Controls.Primitives.ButtonBase.ClickEvent, eventhandler);
    var listView = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView;
    var clickEvent = System.Windows.Controls.Primitives.ButtonBase.ClickEvent;
    listView.AddHandler(clickEvent, eventhandler);
  }

  /// <summary>
  /// Performs exactly the same steps as SubscribeListViewClick. Each call builds another binder and
  /// handler, so two calls leave two handlers, and both run on each click.
  /// </summary>
  static internal unsafe void SubscribeListViewClickDuplicate(NativeListViewWrapper* @ref, NativeRoutedEventSource* @event)
  {
    var eventhandler = new System.Windows.RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
    RegisterEventHandler((CWPFEventHandler*)@ref, (void*)@event, System.Windows.Controls.Primitives.ButtonBase.ClickEvent, eventhandler);
    var listView = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLListView;
    var clickEvent = System.Windows.Controls.Primitives.ButtonBase.ClickEvent;
    listView.AddHandler(clickEvent, eventhandler);
  }

  /// <summary>
  /// Creates and names the CGLDataGrid in the same way InitializeListView creates the list view. It
  /// reads the label from offset 60, not 64, and always returns true.
  /// </summary>
  static internal unsafe bool InitializeDataGrid(CWPFCGLDataGrid* @ref, CWPFWndBase* wnd)
  {
    *(CWPFWndBase**)((nint)@ref + 36) = wnd;
    var wo = (NativeControlRef*)((nint)@ref + 28);
    netFrameworkElement_set(wo, new allebex.CGLDataGrid());
    var fe = netFrameworkElement_get(wo);
    var stringCached = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((nint)@ref + 24))));
    fe.Name = stringCached;
    *(sbyte*)((nint)@ref + 40) = 1;
    var label = (NativeAtl.NativeString2*)((nint)@ref + 60);
    if (IsNativeStringEmpty(label) == false)
    {
      var labelText = GetCachedString(new string(GetNativeStringChars(label)));
      var dataGrid = (netFrameworkElement_get(wo) as allebex.CGLDataGrid);
      dataGrid.LabelText = labelText;
    }
    return true;
  }

  /// <summary>
  /// Sets or clears the grid's rows. The matrix pointer, or null, is stored at offset 56 because
  /// AddDataGridComboBoxColumnByIndex reads the items from there.
  /// </summary>
  static internal unsafe void BindDataGridItemsSource(CWPFCGLDataGrid* @ref, CWPFMatrixBase* matrix)
  {
    if (matrix == null)
    {
      var itemsSourceProperty = System.Windows.Controls.ItemsControl.ItemsSourceProperty;
      // ClearValue removes the local ItemsSource value set in the else branch. ClearBinding would
      // not, because no binding is set here.
      netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)).ClearValue(itemsSourceProperty);
    }
    else
    {
      // The rows are wrapped in a CollectionViewSource, and its View is assigned directly, so the
      // grid works through a collection view rather than a binding.
      System.Windows.Data.CollectionViewSource viewSource = new System.Windows.Data.CollectionViewSource();
      var rows = GetRowsRef(matrix);
      viewSource.Source = rows;
      var sourceView = viewSource.View;
      System.ComponentModel.ICollectionView collectionView = sourceView;
      var dataGrid = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid);
      dataGrid.ItemsSource = collectionView;
    }
    *(CWPFMatrixBase**)((nint)@ref + 56) = matrix;
  }

  /// <summary>
  /// Applies a width that follows a sign convention: a positive value is pixels, a negative value
  /// is a star share of its absolute value, and zero keeps the column default. For example, 120
  /// gives 120 px and -2 gives 2*.
  /// </summary>
  static internal void ApplyColumnWidth(System.Windows.Controls.DataGridColumn column, double width)
  {
    if (width > 0)
      column.Width = width;
    else if (width < 0)
      column.Width = new System.Windows.Controls.DataGridLength(-width, System.Windows.Controls.DataGridLengthUnitType.Star);
  }

  /// <summary>
  /// Adds an editable text column bound to the matrix column. The header comes from title even when
  /// it is empty.
  /// </summary>
  static internal unsafe void AddDataGridTextColumn(CWPFCGLDataGrid* @ref, NativeAtl.NativeString* title, int matrixcol, TextClassKind tc, double width)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGLDataGridTextColumn();
    column.Binding = binding;
    sbyte* titleChars = GetNativeStringChars((NativeAtl.NativeString2*)title);
    var stringCached = GetCachedString(new string(titleChars));
    column.Header = stringCached;
    // TextClassKind is cast numerically to CGTextClass, so the two enums must share their
    // numbering.
    column.TextClass = (allebex.CGTextClass)tc;
    ApplyColumnWidth(column, width);
    var dataGrid = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid);
    dataGrid.Columns.Add(column);
  }

  /// <summary>
  /// Binds the combo column's choices to the rows of a second matrix and shows the member named by
  /// itemscol. For example, itemscol 1 sets DisplayMemberPath to "1".
  /// </summary>
  static internal unsafe void BindComboBoxColumnItems(System.Windows.Controls.DataGridComboBoxColumn column, CWPFMatrixBase* items, int itemscol)
  {
    var itemsBinding = new System.Windows.Data.Binding();
    var rows = GetRowsRef(items);
    itemsBinding.Source = rows;
    var itemsSourceProperty = System.Windows.Controls.DataGridComboBoxColumn.ItemsSourceProperty;
    // BindingOperations.SetBinding is used because DataGridColumn is not a FrameworkElement and
    // has no SetBinding method of its own.
    System.Windows.Data.BindingOperations.SetBinding(column, itemsSourceProperty, itemsBinding);
    column.DisplayMemberPath = System.Convert.ToString(itemscol);
  }

  /// <summary>
  /// Adds a combo column whose text comes from matrixcol of the grid rows and whose choices come
  /// from the separate items matrix.
  /// </summary>
  static internal unsafe void AddDataGridComboBoxColumn(CWPFCGLDataGrid* @ref, NativeAtl.NativeString* title, int matrixcol, CWPFMatrixBase* items, int itemscol, double width)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGLDataGridComboBoxColumn();
    // TextBinding binds the cell text to the column value, so the stored value is the displayed
    // text and not the selected item.
    column.TextBinding = binding;
    BindComboBoxColumnItems(column, items, itemscol);
    sbyte* titleChars = GetNativeStringChars((NativeAtl.NativeString2*)title);
    var stringCached = GetCachedString(new string(titleChars));
    column.Header = stringCached;
    ApplyColumnWidth(column, width);
    var dataGrid = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid);
    dataGrid.Columns.Add(column);
  }

  /// <summary>
  /// Takes its choices from the matrix recorded at offset 56 by BindDataGridItemsSource, so the
  /// grid's own rows supply the list. It must be called after the items source is bound.
  /// </summary>
  static internal unsafe void AddDataGridComboBoxColumnByIndex(CWPFCGLDataGrid* @ref, NativeAtl.NativeString* title, int matrixcol, int itemscol, double width)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGLDataGridComboBoxColumn2();
    column.TextBinding = binding;
    BindComboBoxColumnItems(column, *(CWPFMatrixBase**)((nint)@ref + 56), itemscol);
    sbyte* titleChars = GetNativeStringChars((NativeAtl.NativeString2*)title);
    var stringCached = GetCachedString(new string(titleChars));
    column.Header = stringCached;
    ApplyColumnWidth(column, width);
    var dataGrid = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid);
    dataGrid.Columns.Add(column);
  }

  /// <summary>
  /// Rebinds the choices of an existing combo column. If the Columns index holds a column that is
  /// not a CGLDataGridComboBoxColumn, nothing changes.
  /// </summary>
  static internal unsafe void SetComboBoxColumnItems(CWPFCGLDataGrid* @ref, int colindex, CWPFMatrixBase* items, int itemscol)
  {
    var dataGrid = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid);
    var column = dataGrid.Columns[colindex] as allebex.CGLDataGridComboBoxColumn;
    if (column != null)
    {
      BindComboBoxColumnItems(column, items, itemscol);
    }
  }

  /// <summary>
  /// Adds a check box column bound to the matrix column. Unlike the text and combo columns, it
  /// applies no width.
  /// </summary>
  static internal unsafe void AddDataGridCheckBoxColumn(CWPFCGLDataGrid* @ref, NativeAtl.NativeString* title, int matrixcol)
  {
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    var column = new allebex.CGLDataGridCheckBoxColumn();
    column.Binding = binding;
    sbyte* titleChars = GetNativeStringChars((NativeAtl.NativeString2*)title);
    var stringCached = GetCachedString(new string(titleChars));
    column.Header = stringCached;
    var dataGrid = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid);
    dataGrid.Columns.Add(column);
  }

  /// <summary>
  /// Binds the foreground of each DataGridRow to the given matrix column, passing the row type to
  /// the helper.
  /// </summary>
  static internal unsafe void BindDataGridForegroundToColumn(CWPFCGLDataGrid* @ref, int matrixcol)
  {
    var element = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28));
    var rowType = typeof(System.Windows.Controls.DataGridRow);
    BindCGColorToColumn(System.Windows.Controls.Control.ForegroundProperty, matrixcol, element, rowType);
  }

  /// <summary>
  /// Binds the background of each DataGridRow to the given matrix column through
  /// BindCGListBoxColorToColumn.
  /// </summary>
  static internal unsafe void BindDataGridBackgroundToColumn(CWPFCGLDataGrid* @ref, int matrixcol)
  {
    var element = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28));
    var rowType = typeof(System.Windows.Controls.DataGridRow);
    BindCGListBoxColorToColumn(System.Windows.Controls.Control.BackgroundProperty, matrixcol, element, rowType);
  }

  /// <summary>
  /// Shows the given matrix column in each row header, and any negative matrixcol removes the
  /// custom row header style.
  /// </summary>
  static internal unsafe void SetDataGridRowHeaderBinding(CWPFCGLDataGrid* @ref, int matrixcol)
  {
    if (matrixcol < 0)
    {
      var rowHeaderStyleProperty = System.Windows.Controls.DataGrid.RowHeaderStyleProperty;
      netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)).ClearValue(rowHeaderStyleProperty);
      return;
    }
    var element = netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28));
    // Each call builds a new style based on the resolved DataGridRowHeader style, so the theme
    // look is kept and the previous custom style is replaced instead of changed.
    var baseStyle = (System.Windows.Style)element.TryFindResource(typeof(System.Windows.Controls.Primitives.DataGridRowHeader));
    var style = new System.Windows.Style(typeof(System.Windows.Controls.Primitives.DataGridRowHeader), baseStyle);
    var path = System.Convert.ToString(matrixcol);
    var binding = new System.Windows.Data.Binding(path);
    // The setter value is a Binding, so each header's Content follows that row's data item. For
    // example, matrixcol 0 binds the path "0".
    var setter = new System.Windows.Setter(System.Windows.Controls.ContentControl.ContentProperty, binding);
    var setters = style.Setters;
    setters.Add(setter);
    var dataGrid = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid);
    dataGrid.RowHeaderStyle = style;
  }

  /// <summary>
  /// Returns the current column's DisplayIndex, which is its on-screen position. After the user
  /// reorders columns, it can differ from the Columns index used by the other methods. It returns
  /// -1 when no cell is current.
  /// </summary>
  static internal unsafe int GetCurrentColumnIndex(CWPFCGLDataGrid* @ref)
  {
    var currentColumn = (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid).CurrentColumn;
    if (currentColumn != null)
    {
      return currentColumn.DisplayIndex;
    }
    return -1;
  }

  /// <summary>
  /// Forwards to SetMaxLength; gridcol is passed as given, without any range check.
  /// </summary>
  static internal unsafe void SetDataGridMaxLength(CWPFCGLDataGrid* @ref, int gridcol, int maxlength)
  {
    (netFrameworkElement_get((NativeControlRef*)((nint)@ref + 28)) as allebex.CGLDataGrid).SetMaxLength(gridcol, maxlength);
  }
  /// <summary>
  /// Frees the node tree (20-byte nodes) and its head.
  /// </summary>
  static internal unsafe void TidyNativeTree(std.NativeTreeDestroyer* a, std.NativeTreeAllocator* allocator)
  {
    // The first 32-bit word of the destroyer holds the head node. The pointer casts assume 32-bit
    // addresses.
    var head = (std.NativeTreeNode*)*(int*)a;
    // Starts destruction at the node pointer stored 4 bytes into the head. The head itself is
    // freed only afterwards, because its field must be read first.
    DestroyTreeNodes(a, allocator, (std.NativeTreeNode*)*(int*)((nint)head + 4));
    delete((void*)head, 20u);
  }
}
