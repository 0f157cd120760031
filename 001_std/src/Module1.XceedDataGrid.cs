/*
 * Native code calls these static helpers with a pointer to a grid wrapper, and each helper reaches
 * the managed CGLXceedDataGrid through a->WPF<CGLXceedDataGrid>() before binding data, configuring
 * columns, driving edits, moving the current row or column, expanding details or attaching event
 * handlers. Native row numbers are positions in the bound matrix, not grid positions, so the row
 * helpers translate through m_BindMatrix with GetRowRefAt and IndexOfRowRef and use -1 for "no
 * row". Beginning an edit and scrolling a row into view are queued on the dispatcher, so they
 * happen after the call returns. ExpandAllDetails and ExpandDetailsRecursive call each other to
 * open nested details one level at a time.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

using allebex;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;

internal unsafe partial class Module1
{
   /// <summary>
   /// Any open edit is cancelled before the source is swapped. A null table unbinds the grid.
   /// Otherwise the table's DefaultView is wrapped in a new DataGridCollectionView, which
   /// ClearColumnsAndProperties and RefreshItems later recover by casting ItemsSource.
   /// </summary>
   internal static void BindDataTable(CWPFCGLXceedDataGrid* a, CWPFDataTable* datatable)
   {
      var grid = a->WPF<CGLXceedDataGrid>();

      CGLXceedDataGrid.SafeCancelEdit(grid);
      if (datatable == null)
      {
         grid.ItemsSource = null;
      }
      else
      {
         var view = new DataGridCollectionView(GetDataTable(datatable).DefaultView);
         grid.ItemsSource = view;
      }
   }

   /// <summary>
   /// The combo items come from the matrix's row-reference collection through a binding rather than
   /// a direct assignment. DisplayMemberPath is the column number as text, so itemscol 2 gives the
   /// path "2" on each row item.
   /// </summary>
   internal static void BindComboColumnItems(CGLXceedDataGridComboColumnBase column, CWPFMatrixBase* items, int itemscol)
   {
      var _binding = new Binding();
      _binding.Source = GetRowsRef(items);
      BindingOperations.SetBinding(column, CGLXceedDataGridComboColumnBase.ItemsSourceProperty, _binding);
      column.DisplayMemberPath = Convert.ToString(itemscol);
   }

   internal static void BindComboColumnAt(CWPFCGLXceedDataGrid* a, int colindex, CWPFMatrixBase* items, int itemscol)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      // A column that is not a combo column casts to null and is silently skipped.
      CGLXceedDataGridComboColumnBase column = grid.Columns[colindex] as CGLXceedDataGridComboColumnBase;
      if (column != null)
      {
         BindComboColumnItems(column, items, itemscol);
      }
   }

   /// <summary>
   /// The grid's columns are always cleared. The view's item property list is cleared only when the
   /// source is a DataGridCollectionView, so with another source type, or no source, only the
   /// columns go.
   /// </summary>
   internal static void ClearColumnsAndProperties(CWPFCGLXceedDataGrid* a)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      grid.Columns.Clear();
      var view = grid.ItemsSource as DataGridCollectionView;
      if (view != null)
      {
         view.ItemProperties.Clear();
      }
   }

   /// <summary>
   /// The three native strings are converted and passed through GetCachedString. halign is cast
   /// straight to HorizontalAlignment, so AlignmentKind values must match WPF's numerically.
   /// </summary>
   internal static void AddMergedColumn(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* title, NativeAtl.NativeString* fieldname, NativeAtl.NativeString* childcolumnnames, CGHorizontalAlignment.AlignmentKind halign)
   {
      MergedColumn column = new MergedColumn();
      column.FieldName = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)fieldname)));
      column.Title = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)title)));
      column.ChildColumnNames = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)childcolumnnames)));
      column.CellHorizontalContentAlignment = (System.Windows.HorizontalAlignment)halign;

      // This call passes true and uses the result without a null check, whereas ClearMergedColumns
      // and SetMergedColumnTitle pass false and test for null.
      MergedColumnCollection col = GetMergedColumns(a->WPF<CGLXceedDataGrid>(), true);
      col.Add(column);
   }

   internal static void ClearMergedColumns(CWPFCGLXceedDataGrid* a)
   {
      var col = GetMergedColumns(a->WPF<CGLXceedDataGrid>(), false);
      if (col != null)
      {
         col.Clear();
      }
   }

   /// <summary>
   /// Every column in Columns gets a MinWidth of 0, including hidden ones.
   /// </summary>
   internal static void ResetColumnMinWidths(CWPFCGLXceedDataGrid* a)
   {
      CGLXceedDataGrid grid = a->WPF<CGLXceedDataGrid>();
      foreach (Column column in grid.Columns)
      {
         column.MinWidth = 0.0;
      }
   }

   internal static void BindRowForeground(CWPFCGLXceedDataGrid* a, int matrixcol)
   {
      BindCGColorToColumn(Control.ForegroundProperty, matrixcol, a->WPF<CGLXceedDataGrid>(), typeof(Xceed.Wpf.DataGrid.DataRow));
   }

   /// <summary>
   /// Only a non-negative matrixcol turns off alternating row styling, and only when the view is a
   /// TableView. Both bindings are made even for a negative column. The row background and the
   /// current-cell background read the same matrix column.
   /// </summary>
   internal static void BindRowAndCellBackground(CWPFCGLXceedDataGrid* a, int matrixcol)
   {
      CGLXceedDataGrid grid = a->WPF<CGLXceedDataGrid>();
      if (matrixcol >= 0)
      {
         TableView view = grid.View as TableView;
         if (view != null)
         {
            view.IsAlternatingRowStyleEnabled = false;
         }
      }

      BindCGColorToColumn(Control.BackgroundProperty, matrixcol, grid, typeof(Xceed.Wpf.DataGrid.DataRow));
      BindCGColorToColumn(Cell.CurrentBackgroundProperty, matrixcol, grid, typeof(DataCell));
   }

   internal static void BindRowToolTip(CWPFCGLXceedDataGrid* a, int col)
   {
      // The tooltip is bound on each DataRow to matrix column col; the final argument is passed as
      // null.
      BindPropertyToColumn(FrameworkElement.ToolTipProperty, col, (FrameworkElement)a->WPF<CGLXceedDataGrid>(), typeof(Xceed.Wpf.DataGrid.DataRow), null);
   }

   internal static void BindRowForegroundByName(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* tablecol)
   {
      BindCGColorToColumn(Control.ForegroundProperty, tablecol, a->WPF<CGLXceedDataGrid>(), typeof(Xceed.Wpf.DataGrid.DataRow));
   }

   /// <summary>
   /// Same as BindRowAndCellBackground, but the key is a table column name, and an empty name plays
   /// the role of a negative index for the alternating-style switch.
   /// </summary>
   internal static void BindRowAndCellBackgroundByName(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* tablecol)
   {
      CGLXceedDataGrid grid = a->WPF<CGLXceedDataGrid>();
      if (IsNativeStringEmpty((NativeAtl.NativeString2*)tablecol) == false)
      {
         TableView view = grid.View as TableView;
         if (view != null)
         {
            view.IsAlternatingRowStyleEnabled = false;
         }
      }

      BindCGColorToColumn(Control.BackgroundProperty, tablecol, grid, typeof(Xceed.Wpf.DataGrid.DataRow));
      BindCGColorToColumn(Cell.CurrentBackgroundProperty, tablecol, grid, typeof(DataCell));
   }

   internal static void SetMaxLength2(CWPFCGLXceedDataGrid* a, int gridcol, int maxlength)
   {
      CGLXceedDataGrid dataGrid = a->WPF<CGLXceedDataGrid>();
      dataGrid.SetMaxLength(gridcol, maxlength);
   }

   /// <summary>
   /// A negative row targets the insertion row, found among the grid's children; otherwise it
   /// targets the matrix row reference. A negative col passes a null column to
   /// CGHelper.XceedBeginEdit.
   /// </summary>
   internal static void BeginEditAt(CWPFCGLXceedDataGrid* a, int row, int col)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      object item;
      if (row < 0)
      {
         item = CGHelper.GetChildOfType<InsertionRow>(grid);
      }
      else
      {
         item = GetRowRefAt(a->m_BindMatrix, row);
      }

      if (item != null)
      {
         ColumnBase column;
         if (col < 0)
         {
            column = null;
         }
         else
         {
            column = grid.Columns[col];
         }
         // The edit is queued at ApplicationIdle priority, so it starts after pending dispatcher
         // work and after this method returns. If no item was found, nothing is queued.
         Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<CGLXceedDataGrid, object, ColumnBase>(CGHelper.XceedBeginEdit), grid, item, column);
      }
   }

   internal static void CancelEdit(CWPFCGLXceedDataGrid* a)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      CGLXceedDataGrid.SafeCancelEdit(grid);
   }

   /// <summary>
   /// The focused CGLTextBox or CGLComboBox first pushes its pending value to its binding source,
   /// so the value still in the editor reaches the data before the current context's edit is ended.
   /// Focus is read from Keyboard.FocusedElement, not from the grid.
   /// </summary>
   internal static void EndEditFocused(CWPFCGLXceedDataGrid* a)
   {
      IInputElement focusedElement = Keyboard.FocusedElement;
      var box = focusedElement as CGLTextBox;
      if (box != null)
      {
         box.UpdateSource();
      }
      else
      {
         var t = focusedElement as CGLComboBox;
         if (t != null)
         {
            t.UpdateSource();
         }
      }
      var grid = a->WPF<CGLXceedDataGrid>();
      var context = grid.CurrentContext;
      if (context != null)
      {
         context.EndEdit();
      }
   }

   /// <summary>
   /// Returns true only if EndEditFocused completes. DataGridException and
   /// InvalidOperationException are traced under separate tags and reported as false; any other
   /// exception propagates to the caller.
   /// </summary>
   internal static bool TryEndEdit(CWPFCGLXceedDataGrid* a)
   {
      bool res = false;
      try
      {
         EndEditFocused(a);
         res = true;
      }
      catch (DataGridException ex)
      {
         CGHelper.CGWPFTrace("CWPFCGLXceedDataGrid::TryEndEdit", ex, null);
      }
      catch (InvalidOperationException ex)
      {
         CGHelper.CGWPFTrace("CWPFCGLXceedDataGrid::TryEndEdit2", ex, null);
      }
      return res;
   }

   /// <summary>
   /// Returns -1 for a null matrix, a null item, or an item that is not a CWPFMatrixRowRef;
   /// otherwise it returns IndexOfRowRef's result.
   /// </summary>
   internal static int FindMatrixRowIndex(CWPFMatrixBase* m_BindMatrix, object item)
   {
      if (m_BindMatrix != null && item != null)
      {
         var rowRef = item as CWPFMatrixRowRef;
         if (rowRef != null)
         {
            return IndexOfRowRef(m_BindMatrix, rowRef);
         }
      }
      return -1;
   }

   internal static void BringRowIntoView(CWPFCGLXceedDataGrid* a, int index)
   {
      if (a->m_BindMatrix != null && index >= 0)
      {
         var grid = a->WPF<CGLXceedDataGrid>();
         CWPFMatrixRowRef rowRef = GetRowRefAt(a->m_BindMatrix, index);
         if (rowRef != null)
         {
            // The scroll is queued at Background priority, and the bool returned by
            // BringItemIntoView is discarded.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Func<Object, bool>(grid.BringItemIntoView), rowRef);
         }
      }
   }

   internal static void RefreshItems(CWPFCGLXceedDataGrid* a)
   {
      CGLXceedDataGrid grid = a->WPF<CGLXceedDataGrid>();
      var collection = grid.ItemsSource as DataGridCollectionView;
      if (collection != null)
      {
         collection.Refresh();
      }
   }

   /// <summary>
   /// A non-expandable item yields true without being touched. With levels &gt; 1, each child
   /// context that allows toggling and has details is expanded with levels - 1 and progress off.
   /// For example, levels 2 opens the item and then its children's items, but nothing deeper.
   /// </summary>
   internal static bool ExpandDetailsRecursive(DataGridContext dataGridContext, object item, int levels, bool force)
   {
      bool result = true;
      if (CGLXceedDataGrid.IsExpandable(item))
      {
         dataGridContext.ExpandDetails(item);
         if (levels > 1)
         {
            foreach (Xceed.Wpf.DataGrid.DetailConfiguration dconf in dataGridContext.DetailConfigurations)
            {
               var dctxt = dataGridContext.GetChildContext(item, dconf);
               if (dctxt != null && dctxt.AllowDetailToggle && dctxt.HasDetails)
               {
                  // ExpandAllDetails runs before result is tested, so later children are still
                  // expanded after one has failed; result just stays false.
                  if (ExpandAllDetails(dctxt, levels - 1, false, force) && result)
                  {
                     result = true;
                  }
                  else
                  {
                     result = false;
                  }
               }
            }
         }
      }
      return result;
   }

   /// <summary>
   /// Walks every item of the context and returns false if any nested expansion fails. It returns
   /// early with false only when the progress box reports cancel. items_count is captured once
   /// before the loop for the progress display.
   /// </summary>
   internal static bool ExpandAllDetails(DataGridContext dataGridContext, int levels, bool progress, bool force)
   {
      bool result = true;
      int idx = 0;
      int items_count = dataGridContext.Items.Count;
      uint time = GetTickCount();
      foreach (var item in dataGridContext.Items)
      {
         if (progress)
         {
            idx++;
            uint time2 = GetTickCount();
            // The unsigned subtraction stays correct when GetTickCount wraps: for time 4294967000
            // and time2 200, the difference is 496, so no report yet. The box updates at most
            // about once per second of wall time.
            if (time2 - time >= 1000)
            {
               if (WPFCGUpdateProgressBox2(idx, items_count) == false)
               {
                  return false;
               }
               time = time2;
            }
         }

         // Unless force is set, items whose details are already open are skipped and leave result
         // unchanged. The else pairs with the inner if, so result turns false once any expansion
         // fails and stays false.
         if (force || !dataGridContext.AreDetailsExpanded(item))
            if (ExpandDetailsRecursive(dataGridContext, item, levels, force) && result)
               result = true;
            else
               result = false;
      }
      return result;
   }

   /// <summary>
   /// Maps a grid position to a matrix row: Items[row] follows the view's order, so after sorting,
   /// grid row 0 may be matrix row 5. A negative row comes back unchanged. A missing matrix, a null
   /// item, or an item that is not a row reference gives -1.
   /// </summary>
   internal static int GetMatrixRowIndex(CWPFCGLXceedDataGrid* a, int row)
   {
      if (row >= 0)
      {
         object item  = a->WPF<CGLXceedDataGrid>().Items[row];
         CWPFMatrixBase* m = a->m_BindMatrix;
         if (m != null && item != null)
         {
            var rowRef = item as CWPFMatrixRowRef;
            if (rowRef != null)
            {
               row = IndexOfRowRef(m, rowRef);
            }
            else
            {
               row = -1;
            }
         }
         else
         {
            row = -1;
         }
      }
      return row;
   }

   internal static void SetLabelText(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* value)
   {
      // An empty native string clears LabelText to null instead of setting an empty string.
      if (IsNativeStringEmpty((NativeAtl.NativeString2*)value))
      {
         a->WPF<CGLXceedDataGrid>().LabelText = null;
      }
      else
      {
         CGLXceedDataGrid grid = a->WPF<CGLXceedDataGrid>();
         string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
         grid.LabelText = text;
      }
   }

   /// <summary>
   /// Returns -1 when no matrix is bound, there is no current item, or the current item is not a
   /// CWPFMatrixRowRef.
   /// </summary>
   internal static int GetCurrentMatrixRowIndex(CWPFCGLXceedDataGrid* a)
   {
      if (a->m_BindMatrix != null)
      {
         var item = a->WPF<CGLXceedDataGrid>().CurrentItem;
         CWPFMatrixBase* m = a->m_BindMatrix;
         if (m != null && item != null)
         {
            var rowRef = item as CWPFMatrixRowRef;
            if (rowRef != null)
            {
               return IndexOfRowRef(m, rowRef);
            }
         }
         return -1;
      }
      return -1;
   }

   /// <summary>
   /// Returns null unless the current context's current item is a DataRowView. Otherwise it
   /// allocates an 8-byte native row and fills it through InitDataRow. If initialisation throws,
   /// flag stays false and the block is deleted before the exception propagates. On success the
   /// allocation is returned and not freed here.
   /// </summary>
   internal static CWPFDataRow* GetCurrentDataRow(CWPFCGLXceedDataGrid* a)
   {
      CWPFDataRow* cWPFDataRow = null;
      if (a->WPF<CGLXceedDataGrid>().CurrentContext.CurrentItem is DataRowView view)
      {
         CWPFDataRow* _this = (CWPFDataRow*)@new(8U);
         bool flag = false;
         try
         {
            cWPFDataRow = _this != null ? InitDataRow(_this, view.Row) : null;
            flag = true;
         }
         finally
         {
            if (!flag)
            {
               delete(_this, 8U);
            }
         }
      }
      return cWPFDataRow;
   }

   /// <summary>
   /// A negative value, or no bound matrix, is ignored. Otherwise the same row reference becomes
   /// both the current and the selected item.
   /// </summary>
   internal static void SetCurrentRow(CWPFCGLXceedDataGrid* a, int value)
   {
      if (value >= 0 && a->m_BindMatrix != null)
      {
         var grid = a->WPF<CGLXceedDataGrid>();
         var item = GetRowRefAt(a->m_BindMatrix, value);
         grid.CurrentItem = item;
         grid.SelectedItem = item;
      }
   }

   /// <summary>
   /// Returns the column's Index, or -1 when there is no current column.
   /// </summary>
   internal static int GetCurrentColumnIndex(CWPFCGLXceedDataGrid* a)
   {
      ColumnBase column = a->WPF<CGLXceedDataGrid>().CurrentColumn;
      int result;
      if (column != null)
      {
         result = column.Index;
      }
      else
      {
         result = -1;
      }
      return result;
   }

   internal static void SetCurrentColumn(CWPFCGLXceedDataGrid* a, int value)
   {
      // Negative indices are ignored. Non-negative ones index Columns directly, with no upper
      // bound check.
      if (value >= 0)
      {
         var grid = a->WPF<CGLXceedDataGrid>();
         ColumnCollection columns = grid.Columns;
         grid.CurrentColumn = columns[value];
      }
   }

   internal static bool IsBeingEdited(CWPFCGLXceedDataGrid* a)
   {
      return a->WPF<CGLXceedDataGrid>().IsBeingEdited;
   }

   internal static bool IsReadOnly(CWPFCGLXceedDataGrid* a)
   {
      return a->WPF<CGLXceedDataGrid>().ReadOnly;
   }

   internal static void SetReadOnly(CWPFCGLXceedDataGrid* a, bool value)
   {
      a->WPF<CGLXceedDataGrid>().ReadOnly = value;
   }

   internal static void SetColumnVisible(CWPFCGLXceedDataGrid* a, int index, bool value)
   {
      a->WPF<CGLXceedDataGrid>().Columns[index].Visible = value;
   }

   /// <summary>
   /// The name is looked up with FindColumn; an unknown name changes nothing.
   /// </summary>
   internal static void SetColumnVisibleByName(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* name, bool value)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      string navigate = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
      ColumnBase column = FindColumn(grid, navigate);

      if (column != null)
      {
         column.Visible = value;
      }
   }

   internal static void SetColumnReadOnly(CWPFCGLXceedDataGrid* a, int index, bool value)
   {
      a->WPF<CGLXceedDataGrid>().Columns[index].ReadOnly = value;
   }

   internal static void SetColumnTitle(CWPFCGLXceedDataGrid* a, int index, NativeAtl.NativeString* value)
   {
      ColumnBase column = a->WPF<CGLXceedDataGrid>().Columns[index];

      string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
      column.Title = text;
   }

   /// <summary>
   /// As in SetColumnVisibleByName, an unknown name leaves every title unchanged, and the value
   /// string is only converted once a column is found.
   /// </summary>
   internal static void SetColumnTitleByName(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* name, NativeAtl.NativeString* value)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      string navigate = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
      ColumnBase column = FindColumn(grid, navigate);
      if (column != null)
      {
         sbyte* cg__s = GetNativeStringChars((NativeAtl.NativeString2*)value);
         column.Title = GetCachedString(new String(cg__s));
      }
   }

   /// <summary>
   /// When there is no merged-column collection, nothing happens. Otherwise index is used directly
   /// on that collection.
   /// </summary>
   internal static void SetMergedColumnTitle(CWPFCGLXceedDataGrid* a, int index, NativeAtl.NativeString* value)
   {
      MergedColumnCollection mergecol = GetMergedColumns(a->WPF<CGLXceedDataGrid>(), false);
      if (mergecol != null)
      {
         ColumnBase column = mergecol[index];
         string text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
         column.Title = text;
      }
   }

   /// <summary>
   /// If the grid has no InsertionRow among its children, the call does nothing.
   /// </summary>
   internal static void SetInsertionRowContent(CWPFCGLXceedDataGrid* a, int index, NativeAtl.NativeString* value)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      InsertionRow element = CGHelper.GetChildOfType<InsertionRow>(grid);
      if (element != null)
      {
         DoSetInsertionRowContent(element, index, value);
      }
   }

   /// <summary>
   /// An empty name sets the grid-wide AllowDetailToggle. A non-empty name targets the matching
   /// DetailConfiguration, and an unknown name is ignored.
   /// </summary>
   internal static void SetDetailAllowToggle(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* name, bool value)
   {
      CGLXceedDataGrid grid = a->WPF<CGLXceedDataGrid>();
      if (IsNativeStringEmpty((NativeAtl.NativeString2*)name))
      {
         grid.AllowDetailToggle = value;
      }
      else
      {
         string key = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
         DetailConfiguration dconf = FindDetailConfiguration(grid.DetailConfigurations, key);
         if (dconf != null)
         {
            dconf.AllowDetailToggle = value;
         }
      }
   }

   /// <summary>
   /// Unlike SetDetailAllowToggle, an empty name gets no grid-wide meaning; it is simply looked up
   /// as a key.
   /// </summary>
   internal static void SetDetailVisible(CWPFCGLXceedDataGrid* a, NativeAtl.NativeString* name, bool value)
   {
      var grid = a->WPF<CGLXceedDataGrid>();
      string key = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
      DetailConfiguration dconf = FindDetailConfiguration(grid.DetailConfigurations, key);
      if (dconf != null)
      {
         dconf.Visible = value;
      }
   }

   internal static bool HasValidationError(CWPFCGLXceedDataGrid* a)
   {
      return a->WPF<CGLXceedDataGrid>().HasValidationError;
   }

   /// <summary>
   /// The event is registered with the wrapper without a routed event or handler. The grid's
   /// SelectionChanged then gets a binding that forwards to the native event.
   /// </summary>
   internal static void SubscribeSelectionChanged(CWPFCGLXceedDataGrid* a, NativeXceedSelectionChangedEvent* @event)
   {
      RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
      var grid = a->WPF<CGLXceedDataGrid>();
      grid.SelectionChanged += new DataGridSelectionChangedEventHandler(new NativeDataGridEventBinding(@event).OnEvent);
   }

   /// <summary>
   /// The same as SubscribeSelectionChanged, except the binding also holds the wrapper pointer a.
   /// </summary>
   internal static void SubscribeSourcedSelectionChanged(CWPFCGLXceedDataGrid* a, NativeDataGridSelectionEvent* @event)
   {
      RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
      var grid = a->WPF<CGLXceedDataGrid>();
      grid.SelectionChanged += new DataGridSelectionChangedEventHandler(new DataGridEventBinding(a, @event).OnEvent);
   }

   /// <summary>
   /// The event is registered on the dialog's own handler list, and the grid is found by name among
   /// the dialog's nodes.
   /// </summary>
   internal static void SubscribeDialogSelectionChanged(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeXceedSelectionChangedEvent* @event)
   {
      RegisterEventHandler(&dialog->_eventHadler, @event, null, null);
      var grid = FindNodeByName((CWPFWndBase*)dialog, name) as CGLXceedDataGrid;
      grid.SelectionChanged += new DataGridSelectionChangedEventHandler(new NativeDataGridEventBinding(@event).OnEvent);
   }

   /// <summary>
   /// The handler is built once so that the same instance is both recorded with
   /// RegisterEventHandler, together with Cell.EditBeginningEvent, and added to the grid as a
   /// routed handler.
   /// </summary>
   internal static void SubscribeEditBeginning(CWPFCGLXceedDataGrid* a, NativeCancelEditSource* @event)
   {
      var handler = new CancelRoutedEventHandler(new CancelableEditEventBinding(@event).OnEvent);
      RegisterEventHandler((CWPFEventHandler*)a, @event, Cell.EditBeginningEvent, handler);
      var grid = a->WPF<CGLXceedDataGrid>();
      grid.AddHandler(Cell.EditBeginningEvent, handler);
   }

   /// <summary>
   /// The same as SubscribeEditBeginning, except the binding also holds the wrapper pointer a.
   /// </summary>
   internal static void SubscribeSourcedEditBeginning(CWPFCGLXceedDataGrid* a, NativeDataGridCancelableEditEvent* @event)
   {
      var handler = new CancelRoutedEventHandler(new DataGridCancelableEditEventBinding(a, @event).OnEvent);
      RegisterEventHandler((CWPFEventHandler*)a, @event, Cell.EditBeginningEvent, handler);
      var grid = a->WPF<CGLXceedDataGrid>();
      grid.AddHandler(Cell.EditBeginningEvent, handler);
   }
   /// <summary>
   /// Win32 GetTickCount returns milliseconds since system start as a 32-bit value that wraps after
   /// about 49.7 days. ExpandAllDetails relies on unsigned subtraction to cope with that wrap.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("kernel32.dll")]
   internal static extern uint GetTickCount();

   /// <summary>
   /// Shows idx of count in the native progress box; false when the user cancelled.
   /// </summary>
   [System.Runtime.InteropServices.DllImport("cgwpfcpp.dll", EntryPoint = "WPFCGUpdateProgressBox2", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static extern bool WPFCGUpdateProgressBox2(int idx, int count);

   /// <summary>
   /// Constructs the native row around a new handle to dataRow.
   /// </summary>
   internal static CWPFDataRow* InitDataRow(CWPFDataRow* a, System.Data.DataRow dataRow)
   {
      // The handle is written at byte offset 4 of the native row, inside the 8-byte block that
      // GetCurrentDataRow allocates; the first 4 bytes are not written here.
      SetDataRow(AllocDataRowHandle((DataRowHandle*)((byte*)a + 4)), dataRow);
      return a;
   }
}
