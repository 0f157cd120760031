// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): DataGridControl, a WPF ItemsControl
// that shows its items as rows of cells under a header row (groups under a header with their value),
// with a current cell, one selected item, cell editing, expandable details and a CSV copy to the
// clipboard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Xceed.Wpf.DataGrid.Export;
using Xceed.Wpf.DataGrid.Views;

namespace Xceed.Wpf.DataGrid
{
    public enum DataGridConnectionState
    {
        Idle
    }

    public enum DataGridUpdateSourceTrigger
    {
        CellEndingEdit
    }

    public delegate void DataGridSelectionChangedEventHandler(object sender, DataGridSelectionChangedEventArgs e);

    /// <summary>
    /// DataGridSelectionChangedEventArgs carries no data in this stub, unlike Xceed's, whose
    /// SelectionInfos tell which items were selected and unselected.
    /// </summary>
    public class DataGridSelectionChangedEventArgs : EventArgs
    {
    }

    public class DataGridCurrentChangedEventArgs : EventArgs
    {
        internal DataGridCurrentChangedEventArgs(object oldCurrent, object newCurrent)
        {
            OldCurrent = oldCurrent;
            NewCurrent = newCurrent;
        }

        public object OldCurrent { get; }
        public object NewCurrent { get; }
    }

    public class InitializingInsertionRowEventArgs : EventArgs
    {
        internal InitializingInsertionRowEventArgs(InsertionRow insertionRow)
        {
            InsertionRow = insertionRow;
        }

        public InsertionRow InsertionRow { get; }
    }

    public class DataGridException : Exception
    {
        public DataGridException(string message)
            : base(message)
        {
        }
    }

    public class DataGridValidationException : DataGridException
    {
        public DataGridValidationException(string message)
            : base(message)
        {
        }
    }

    public static class DataGridCommands
    {
        public static readonly RoutedCommand ToggleDetailExpansion = new RoutedCommand("ToggleDetailExpansion", typeof(DataGridCommands));
    }

    public class DataGridControl : ItemsControl
    {
        private static readonly GroupStyle s_GroupStyle = CreateGroupStyle();
        internal readonly HashSet<Row> Rows = new HashSet<Row>();
        internal readonly DataGridContext Context;
        internal Row EditRow;
        internal DataCell EditCell;
        private readonly DataGridControl m_Root;
        private DataGridControl m_CurrentGrid;
        private object m_CurrentItem;
        private ColumnBase m_CurrentColumn;
        private object m_SelectedItem;

        static DataGridControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridControl), new FrameworkPropertyMetadata(typeof(DataGridControl)));
            var scroll = new FrameworkElementFactory(typeof(ScrollViewer), "PART_ScrollViewer");
            scroll.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scroll.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(new FrameworkElementFactory(typeof(Border), "PART_Headers"));
            panel.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            scroll.AppendChild(panel);
            TemplateProperty.OverrideMetadata(typeof(DataGridControl), new FrameworkPropertyMetadata(Cell.BorderTemplate(typeof(DataGridControl), scroll)));
        }

        public DataGridControl()
        {
            Columns = new ColumnCollection(this);
            DetailConfigurations = new DetailConfigurationCollection();
            MergedHeaders = new MergedHeaderCollection();
            Context = new DataGridContext(this, null, null) { Grid = this };
            Initialize();
        }

        /// <summary>
        /// A grid that shows the details of one item of its root grid, with the columns and details
        /// of the configuration.
        /// </summary>
        internal DataGridControl(DataGridControl root, DataGridContext context, DetailConfiguration conf)
        {
            m_Root = root;
            Columns = conf.Columns;
            Columns.Grid = root;
            DetailConfigurations = conf.DetailConfigurations;
            MergedHeaders = conf.MergedHeaders;
            Context = context;
            context.Grid = this;
            Initialize();
            ItemsSource = context.Items;
        }

        public event DataGridSelectionChangedEventHandler SelectionChanged;
        public event EventHandler<InitializingInsertionRowEventArgs> InitializingInsertionRow;

        public ColumnCollection Columns { get; }
        public DetailConfigurationCollection DetailConfigurations { get; }
        public MergedHeaderCollection MergedHeaders { get; }
        public TableView View { get; } = new TableflowView();
        public Dictionary<string, CsvClipboardExporter> ClipboardExporters { get; } = new Dictionary<string, CsvClipboardExporter> { { DataFormats.Text, new CsvClipboardExporter() } };
        public bool ReadOnly { get; set; }
        public bool AllowDetailToggle { get; set; } = true;
        public DataGridConnectionState ConnectionState { get { return DataGridConnectionState.Idle; } }
        /// <summary>
        /// Always CellEndingEdit and without a setter in this stub, so each cell writes its value
        /// to the item when its own edit ends; in Xceed this property is settable and can also be
        /// RowEndingEdit or CellContentChanged.
        /// </summary>
        public DataGridUpdateSourceTrigger UpdateSourceTrigger { get { return DataGridUpdateSourceTrigger.CellEndingEdit; } }
        /// <summary>
        /// A new list in the order of Columns, built again on each read, unlike Xceed's
        /// VisibleColumns, a live read-only collection ordered by each column's VisiblePosition.
        /// </summary>
        public IList<ColumnBase> VisibleColumns { get { return Columns.Where(c => c.Visible).ToList(); } }
        public bool IsBeingEdited { get { return Root.EditRow != null; } }
        public bool HasValidationError { get { return Root.EditCell != null && Validation.GetHasError(Root.EditCell); } }
        public DataGridContext CurrentContext { get { return (Root.m_CurrentGrid ?? Root).Context; } }
        public object CurrentItem { get { return m_CurrentItem; } set { SetCurrent(value, m_CurrentColumn); } }
        public ColumnBase CurrentColumn { get { return m_CurrentColumn; } set { SetCurrent(m_CurrentItem, value); } }

        /// <summary>
        /// At most one item is selected in this stub; Xceed's grid also keeps SelectedItems and
        /// selected cell ranges according to its SelectionMode.
        /// </summary>
        public object SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                if (Equals(m_SelectedItem, value))
                    return;
                Row old = GetRow(m_SelectedItem);
                m_SelectedItem = value;
                old?.Update();
                GetRow(value)?.Update();
                // A detail grid's selection is reported by the grid that holds it.
                Root.OnSelectionChanged(new DataGridSelectionChangedEventArgs());
            }
        }

        internal DataGridControl Root { get { return m_Root ?? this; } }

        public bool BringItemIntoView(object item)
        {
            var element = GetRow(item);
            element?.BringIntoView();
            return element != null;
        }

        /// <summary>
        /// Begins editing the current cell, in the first visible editable column when there is no
        /// current column.
        /// </summary>
        public void BeginEdit()
        {
            if (CurrentColumn == null)
                CurrentColumn = VisibleColumns.FirstOrDefault(c => !c.ReadOnly);
            (GetRow(CurrentItem)?.Cells.FirstOrDefault(c => c.ParentColumn == CurrentColumn) as DataCell)?.BeginEdit();
        }

        public DependencyObject GetContainerFromItem(object item)
        {
            return ItemContainerGenerator.ContainerFromItem(item);
        }

        public object GetItemFromContainer(DependencyObject container)
        {
            return ItemContainerGenerator.ItemFromContainer(container);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Headers") is Border headers)
                headers.Child = new HeaderRow(this);
        }

        protected virtual void OnSelectionChanged(DataGridSelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        protected virtual void OnCurrentChanged(DataGridCurrentChangedEventArgs e)
        {
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is Row;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            if (element != item && element is DataRow row)
            {
                row.Grid = this;
                row.DataContext = item;
                row.Build();
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            if (element is Row row)
            {
                Rows.Remove(row);
                row.ClearCells();
            }
        }

        /// <summary>
        /// A DataGridCollectionView brings a column for each item property that has none, and a
        /// DataView a detail configuration for each child relation of its table.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            if (newValue is DataGridCollectionView view)
            {
                foreach (DataGridItemProperty property in view.ItemProperties)
                    if (!Columns.Any(c => c.FieldName == property.Name))
                        Columns.Add(new Column { FieldName = property.Name, Title = property.Name });
                if (view.SourceCollection is DataView table)
                    DataGridContext.AddDetailConfigurations(DetailConfigurations, table.Table);
                // Rows made before the configurations came show the detail toggle now.
                foreach (DataRow row in Rows.OfType<DataRow>())
                    row.UpdateDetails();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            try
            {
                // Only Escape, Return, Up, Down, F2 and the editor's activation keys are handled
                // in this stub; Xceed's grid also moves the current cell with Left, Right and Tab.
                switch (e.Key)
                {
                    case Key.Escape:
                        e.Handled = IsBeingEdited;
                        CurrentContext.CancelEdit();
                        break;
                    case Key.Return:
                        CurrentContext.EndEdit();
                        e.Handled = !IsBeingEdited && MoveCurrent(1);
                        break;
                    case Key.Up:
                        e.Handled = MoveCurrent(-1);
                        break;
                    case Key.Down:
                        e.Handled = MoveCurrent(1);
                        break;
                    default:
                        if (!IsBeingEdited && (e.Key == Key.F2 || (CurrentColumn as Column)?.CellEditor?.ActivationGestures.Any(g => g.Key == e.Key) == true))
                        {
                            BeginEdit();
                            e.Handled = true;
                        }
                        break;
                }
            }
            catch (DataGridException)
            {
                e.Handled = true;
            }
        }

        internal Row GetRow(object item)
        {
            return item as Row ?? (item == null ? null : ItemContainerGenerator.ContainerFromItem(item) as Row);
        }

        /// <summary>
        /// Moves the current cell; an edit elsewhere is ended first, and the move is refused while
        /// that edit does not end.
        /// </summary>
        internal void SetCurrent(object item, ColumnBase column)
        {
            if (Equals(item, m_CurrentItem) && column == m_CurrentColumn)
                return;
            DataGridControl root = Root;
            try
            {
                if (root.EditCell != null && (root.EditCell.ParentColumn != column || !Equals(root.EditCell.ParentRow.Item, item)))
                    root.EditCell.EndEdit();
                if (root.EditRow != null && !Equals(root.EditRow.Item, item))
                    root.EditRow.EndEdit();
            }
            catch (DataGridException)
            {
                return;
            }
            // An EditEnding handler that cancels keeps that edit open (a cell in edit is in the edited row).
            if (root.EditRow != null && !Equals(root.EditRow.Item, item) || root.EditCell != null && root.EditCell.ParentColumn != column)
                return;
            object old = m_CurrentItem;
            Row oldRow = GetRow(old);
            m_CurrentItem = item;
            m_CurrentColumn = column;
            root.m_CurrentGrid = this;
            oldRow?.Update();
            GetRow(item)?.Update();
            if (!Equals(old, item))
                OnCurrentChanged(new DataGridCurrentChangedEventArgs(old, item));
        }

        internal void TryBeginEdit()
        {
            try
            {
                BeginEdit();
            }
            catch (DataGridException)
            {
            }
        }

        internal void OnInitializingInsertionRow(InitializingInsertionRowEventArgs e)
        {
            InitializingInsertionRow?.Invoke(this, e);
        }

        private void Initialize()
        {
            CollectionChangedEventManager.AddHandler(Columns, OnColumnsChanged);
            CollectionChangedEventManager.AddHandler(MergedHeaders, OnMergedHeadersChanged);
            GroupStyle.Add(s_GroupStyle);
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, OnCopy));
            CommandBindings.Add(new CommandBinding(DataGridCommands.ToggleDetailExpansion, (sender, e) => Context.ToggleDetails(e.Parameter)));
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Row row in Rows.ToList())
                row.Build();
        }

        private void OnMergedHeadersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (MergedHeader header in e.NewItems)
                    CollectionChangedEventManager.AddHandler(header.MergedColumns, OnMergedColumnsChanged);
            OnMergedColumnsChanged(sender, e);
        }

        /// <summary>
        /// The header row shows the merged columns anew when a merged header or its columns change.
        /// </summary>
        private void OnMergedColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Row row in Rows.OfType<HeaderRow>())
                row.Build();
        }

        private void OnCopy(object sender, ExecutedRoutedEventArgs e)
        {
            var data = new DataObject();
            foreach (KeyValuePair<string, CsvClipboardExporter> exporter in Root.ClipboardExporters)
                data.SetData(exporter.Key, exporter.Value.Export(this));
            Clipboard.SetDataObject(data, true);
        }

        private bool MoveCurrent(int step)
        {
            int index = Items.IndexOf(CurrentItem) + step;
            if (index < 0 || index >= Items.Count)
                return false;
            object item = Items[index];
            SetCurrent(item, CurrentColumn);
            // A refused move keeps the edit, the selection and the focus where they are.
            if (!Equals(CurrentItem, item))
                return true;
            SelectedItem = item;
            BringItemIntoView(item);
            GetRow(item)?.Cells.FirstOrDefault(c => c.ParentColumn == CurrentColumn)?.Focus();
            return true;
        }

        private static GroupStyle CreateGroupStyle()
        {
            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            name.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            name.SetValue(TextBlock.PaddingProperty, new Thickness(2));
            return new GroupStyle { HeaderTemplate = new DataTemplate { VisualTree = name } };
        }
    }
}
