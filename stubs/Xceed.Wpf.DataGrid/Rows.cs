// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): rows and cells. A row lays out one cell
// per column of its grid; the header row also shows the titles of the merged columns over the columns
// they span, and a data row the details of its item. Editing goes cell by cell within a row and raises
// the Row and Cell edit events; a cell writes its value to the item when its edit ends.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid.ValidationRules;

namespace Xceed.Wpf.DataGrid
{
    public delegate void CancelRoutedEventHandler(object sender, CancelRoutedEventArgs e);

    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        internal CancelRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public bool Cancel { get; set; }

        /// <summary>
        /// Raises the event on the element and tells whether a handler cancelled it.
        /// </summary>
        internal static bool Raise(UIElement element, RoutedEvent routedEvent)
        {
            var e = new CancelRoutedEventArgs(routedEvent, element);
            element.RaiseEvent(e);
            return e.Cancel;
        }
    }

    public abstract class Row : ContentControl
    {
        public static readonly RoutedEvent EditBeginningEvent = EventManager.RegisterRoutedEvent("EditBeginning", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Row));
        public static readonly RoutedEvent EditBegunEvent = EventManager.RegisterRoutedEvent("EditBegun", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Row));
        public static readonly RoutedEvent EditEndingEvent = EventManager.RegisterRoutedEvent("EditEnding", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Row));
        public static readonly RoutedEvent EditEndedEvent = EventManager.RegisterRoutedEvent("EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Row));

        internal DataGridControl Grid;
        public readonly List<Cell> Cells = new List<Cell>();

        public event CancelRoutedEventHandler EditEnding { add { AddHandler(EditEndingEvent, value); } remove { RemoveHandler(EditEndingEvent, value); } }

        static Row()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Row), new FrameworkPropertyMetadata(typeof(Row)));
            TemplateProperty.OverrideMetadata(typeof(Row), new FrameworkPropertyMetadata(Cell.BorderTemplate(typeof(Row), new FrameworkElementFactory(typeof(ContentPresenter)))));
        }

        internal Row()
        {
            BorderThickness = new Thickness(1);
            Loaded += OnLoaded;
            Unloaded += (sender, e) => Grid?.Rows.Remove(this);
        }

        internal virtual object Item { get { return DataContext; } }

        internal virtual Cell CreateCell(ColumnBase column)
        {
            return new DataCell(this, column);
        }

        internal virtual void Build()
        {
            ClearCells();
            Grid.Rows.Add(this);
            var line = new StackPanel { Orientation = Orientation.Horizontal };
            line.SetBinding(HeightProperty, new Binding("View.ContainerHeight") { Source = Grid.Root });
            foreach (ColumnBase column in Grid.Columns)
            {
                Cell cell = CreateCell(column);
                Cells.Add(cell);
                line.Children.Add(cell);
            }
            Content = line;
            Update();
        }

        internal void Update()
        {
            BorderBrush = Item != null && Equals(Item, Grid.SelectedItem) ? SystemColors.HighlightBrush : Brushes.Transparent;
            foreach (Cell cell in Cells)
                (cell as DataCell)?.Update();
        }

        public bool BeginEdit()
        {
            DataGridControl root = Grid.Root;
            if (root.EditRow == this)
                return true;
            root.EditRow?.EndEdit();
            if (root.EditRow != null || CancelRoutedEventArgs.Raise(this, EditBeginningEvent) || !BeginItemEdit())
                return false;
            root.EditRow = this;
            RaiseEvent(new RoutedEventArgs(EditBegunEvent, this));
            return true;
        }

        internal void EndEdit()
        {
            DataGridControl root = Grid.Root;
            root.EditCell?.EndEdit();
            if (root.EditCell != null || CancelRoutedEventArgs.Raise(this, EditEndingEvent))
                return;
            Flush();
            EndItemEdit();
            root.EditRow = null;
            // A commit that moves the item (regrouped, or sorted by a DataView) replaces its row, and
            // the old one is no longer under the grid: the grid raises the event then.
            (root.IsAncestorOf(this) ? (UIElement)this : root).RaiseEvent(new RoutedEventArgs(EditEndedEvent, this));
        }

        internal void CancelEdit()
        {
            DataGridControl root = Grid.Root;
            root.EditCell?.CancelEdit();
            CancelItemEdit();
            root.EditRow = null;
        }

        /// <summary>
        /// Takes the row's cells out of their columns, when it builds new ones or leaves its grid.
        /// </summary>
        internal void ClearCells()
        {
            foreach (Cell cell in Cells)
                cell.ParentColumn.Cells.Remove(cell);
            Cells.Clear();
        }

        /// <summary>
        /// Writes the values that the row's cells hold back to the item.
        /// </summary>
        internal void Flush()
        {
            foreach (Cell cell in Cells)
                (cell as DataCell)?.Flush();
        }

        internal virtual bool BeginItemEdit()
        {
            (Grid.ItemsSource as IEditableCollectionView)?.EditItem(Item);
            return true;
        }

        internal virtual void EndItemEdit()
        {
            var view = Grid.ItemsSource as IEditableCollectionView;
            if (view != null && view.IsEditingItem)
                view.CommitEdit();
        }

        /// <summary>
        /// An item that cannot restore its values (no IEditableObject) keeps them, and the view's
        /// edit ends all the same.
        /// </summary>
        internal virtual void CancelItemEdit()
        {
            var view = Grid.ItemsSource as IEditableCollectionView;
            if (view != null && view.IsEditingItem && view.CanCancelEdit)
                view.CancelEdit();
            else if (view != null && view.IsEditingItem)
                view.CommitEdit();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (Grid == null)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                while (parent != null && !(parent is DataGridControl))
                    parent = VisualTreeHelper.GetParent(parent);
                Grid = parent as DataGridControl;
                if (Grid != null)
                    Build();
            }
            Grid?.Rows.Add(this);
        }
    }

    public class DataRow : Row
    {
        private Button m_Toggle;
        private StackPanel m_Details;

        static DataRow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataRow), new FrameworkPropertyMetadata(typeof(DataRow)));
        }

        internal DataRow()
        {
        }

        internal override void Build()
        {
            base.Build();
            var line = (StackPanel)Content;
            m_Toggle = new Button { Command = DataGridCommands.ToggleDetailExpansion, CommandParameter = Item, Width = 16 };
            line.Children.Add(m_Toggle);
            m_Details = new StackPanel { Margin = new Thickness(16, 0, 0, 0) };
            // The line leaves the row before it joins the panel: an element has one logical parent.
            Content = null;
            Content = new StackPanel { Children = { line, m_Details } };
            UpdateDetails();
        }

        internal void UpdateDetails()
        {
            DataGridContext context = Grid.Context;
            bool expanded = context.AreDetailsExpanded(Item);
            m_Toggle.Visibility = context.AllowDetailToggle && context.HasDetails ? Visibility.Visible : Visibility.Collapsed;
            m_Toggle.Content = expanded ? "-" : "+";
            m_Details.Children.Clear();
            if (expanded)
            {
                foreach (DetailConfiguration conf in context.DetailConfigurations)
                {
                    DataGridContext child = conf.Visible ? context.GetChildContext(Item, conf) : null;
                    if (child != null)
                        m_Details.Children.Add(new DataGridControl(Grid.Root, child, conf));
                }
            }
        }
    }

    public enum InsertionMode
    {
        None
    }

    /// <summary>
    /// A row for a new item. Its edit adds the item through the grid's DataGridCollectionView, whose
    /// CommittingNewItem handlers put it in place; InsertionMode has no other value here.
    /// </summary>
    public class InsertionRow : Row
    {
        public InsertionRow()
        {
            DataContext = null;
        }

        public InsertionMode InsertionMode { get; set; }

        internal override object Item { get { return this; } }

        internal override bool BeginItemEdit()
        {
            object item = (Grid.ItemsSource as DataGridCollectionViewBase)?.AddNewItem(this);
            if (item == null)
                return false;
            DataContext = item;
            Grid.OnInitializingInsertionRow(new InitializingInsertionRowEventArgs(this));
            return true;
        }

        internal override void EndItemEdit()
        {
            var view = (DataGridCollectionViewBase)Grid.ItemsSource;
            if (view.IsAddingNew)
                view.CommitNew();
            DataContext = null;
        }

        internal override void CancelItemEdit()
        {
            ((DataGridCollectionViewBase)Grid.ItemsSource).CancelNewItem();
            DataContext = null;
        }
    }

    internal sealed class HeaderRow : Row
    {
        internal HeaderRow(DataGridControl grid)
        {
            Grid = grid;
            DataContext = null;
            Background = SystemColors.ControlBrush;
            Build();
        }

        internal override Cell CreateCell(ColumnBase column)
        {
            return new HeaderCell(this, column);
        }

        /// <summary>
        /// With merged columns, the header cells stand in the lower row of a grid, and the title of
        /// each merged column spans, above them, the columns that its ChildColumnNames lists (field
        /// names separated by commas).
        /// </summary>
        internal override void Build()
        {
            base.Build();
            List<MergedColumn> merged = Grid.MergedHeaders.SelectMany(h => h.MergedColumns).ToList();
            if (merged.Count == 0)
                return;
            var line = (StackPanel)Content;
            line.Children.Clear();
            var table = new System.Windows.Controls.Grid { RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } } };
            foreach (Cell cell in Cells)
            {
                table.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                cell.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
                cell.SetValue(System.Windows.Controls.Grid.ColumnProperty, table.Children.Add(cell));
            }
            foreach (MergedColumn column in merged)
            {
                string[] names = column.ChildColumnNames.Split(',').Select(n => n.Trim()).ToArray();
                int[] spanned = Cells.Where(c => names.Contains(c.ParentColumn.FieldName)).Select(c => Cells.IndexOf(c)).ToArray();
                if (spanned.Length == 0)
                    continue;
                var title = new HeaderCell(this, column) { HorizontalAlignment = column.CellHorizontalContentAlignment };
                title.SetValue(System.Windows.Controls.Grid.ColumnProperty, spanned.Min());
                title.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, spanned.Max() - spanned.Min() + 1);
                table.Children.Add(title);
            }
            Content = table;
        }
    }

    public class Cell : ContentControl
    {
        public static readonly RoutedEvent EditBeginningEvent = EventManager.RegisterRoutedEvent("EditBeginning", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Cell));
        public static readonly RoutedEvent EditBegunEvent = EventManager.RegisterRoutedEvent("EditBegun", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));
        public static readonly RoutedEvent EditEndingEvent = EventManager.RegisterRoutedEvent("EditEnding", RoutingStrategy.Bubble, typeof(CancelRoutedEventHandler), typeof(Cell));
        public static readonly RoutedEvent EditEndedEvent = EventManager.RegisterRoutedEvent("EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));
        public static readonly DependencyProperty CurrentBackgroundProperty = DependencyProperty.Register("CurrentBackground", typeof(Brush), typeof(Cell), new PropertyMetadata(SystemColors.InactiveSelectionHighlightBrush, (d, e) => (d as DataCell)?.Update()));

        internal readonly Row ParentRow;

        public event CancelRoutedEventHandler EditEnding { add { AddHandler(EditEndingEvent, value); } remove { RemoveHandler(EditEndingEvent, value); } }

        static Cell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Cell), new FrameworkPropertyMetadata(typeof(Cell)));
            TemplateProperty.OverrideMetadata(typeof(Cell), new FrameworkPropertyMetadata(BorderTemplate(typeof(Cell), new FrameworkElementFactory(typeof(ContentPresenter)))));
        }

        internal Cell(Row row, ColumnBase column)
        {
            ParentRow = row;
            ParentColumn = column;
            Padding = new Thickness(2, 0, 2, 0);
            column.Cells.Add(this);
            Loaded += (sender, e) => { if (!column.Cells.Contains(this)) column.Cells.Add(this); };
            Unloaded += (sender, e) => column.Cells.Remove(this);
        }

        public ColumnBase ParentColumn { get; }

        // Only a data cell has an edit.
        public virtual void BeginEdit()
        {
        }

        internal virtual void ApplyColumn()
        {
            MinWidth = ParentColumn.MinWidth;
            MaxWidth = ParentColumn.MaxWidth;
            Width = ParentColumn.Width.Value > 0 ? ParentColumn.Width.Value : double.NaN;
            Visibility = ParentColumn.Visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// A template of a Border (Background, BorderBrush, BorderThickness, Padding) around the
        /// given content, for the grid, its rows and cells.
        /// </summary>
        internal static ControlTemplate BorderTemplate(Type type, FrameworkElementFactory content)
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(Control.PaddingProperty));
            border.AppendChild(content);
            return new ControlTemplate(type) { VisualTree = border };
        }
    }

    internal sealed class HeaderCell : Cell
    {
        internal HeaderCell(Row row, ColumnBase column)
            : base(row, column)
        {
            Focusable = false;
            ApplyColumn();
        }

        internal override void ApplyColumn()
        {
            base.ApplyColumn();
            Content = ParentColumn.Title;
        }
    }

    public class DataCell : Cell
    {
        private static readonly DataTemplate s_TextEditor = CreateTextEditor();
        private static readonly ValidationRule s_ErrorRule = new ExceptionValidationRule();

        static DataCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataCell), new FrameworkPropertyMetadata(typeof(DataCell)));
        }

        internal DataCell(Row row, ColumnBase column)
            : base(row, column)
        {
            DataGridBindingInfo info = (column as Column)?.DisplayMemberBindingInfo;
            SetBinding(ContentProperty, new Binding
            {
                Path = info?.Path ?? new PropertyPath(column.FieldName ?? ""),
                Mode = info != null && info.ReadOnly ? BindingMode.OneWay : BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit
            });
            ApplyColumn();
        }

        private DataGridControl Grid { get { return ParentRow.Grid; } }
        private bool IsCurrent { get { return Equals(Grid.CurrentItem, ParentRow.Item) && Grid.CurrentColumn == ParentColumn; } }

        internal override void ApplyColumn()
        {
            base.ApplyColumn();
            if (Grid?.Root.EditCell != this)
                ContentTemplate = (ParentColumn as Column)?.CellContentTemplate;
        }

        internal void Update()
        {
            if (IsCurrent)
                Background = (Brush)GetValue(CurrentBackgroundProperty);
            else
                ClearValue(BackgroundProperty);
        }

        public override void BeginEdit()
        {
            DataGridControl root = Grid.Root;
            if (root.EditCell == this || root.ReadOnly || ParentColumn.ReadOnly)
                return;
            if (root.EditCell?.ParentRow == ParentRow)
                root.EditCell.EndEdit();
            if (root.EditCell?.ParentRow == ParentRow || !ParentRow.BeginEdit() || CancelRoutedEventArgs.Raise(this, EditBeginningEvent))
                return;
            root.EditCell = this;
            ContentTemplate = (ParentColumn as Column)?.CellEditor?.EditTemplate ?? s_TextEditor;
            RaiseEvent(new RoutedEventArgs(EditBegunEvent, this));
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => MoveFocus(new TraversalRequest(FocusNavigationDirection.First))));
        }

        /// <summary>
        /// Ends the edit unless an EditEnding handler cancels it. A failing CellValidationRule marks
        /// the cell invalid, keeps it in edit and throws DataGridValidationException.
        /// </summary>
        internal void EndEdit()
        {
            if (CancelRoutedEventArgs.Raise(this, EditEndingEvent))
                return;
            BindingExpression expression = GetBindingExpression(ContentProperty);
            if (ParentColumn is Column column)
            {
                // Only the column's CellValidationRules are checked in this stub; Xceed's cells
                // also report errors from the binding's validation rules and from items that
                // implement IDataErrorInfo.
                foreach (CellValidationRule rule in column.CellValidationRules)
                {
                    ValidationResult result = rule.Validate(Content, CultureInfo.CurrentCulture, new CellValidationContext(this));
                    if (!result.IsValid)
                    {
                        Validation.MarkInvalid(expression, new ValidationError(s_ErrorRule, expression, result.ErrorContent, null));
                        throw new DataGridValidationException(Convert.ToString(result.ErrorContent));
                    }
                }
            }
            Validation.ClearInvalid(expression);
            Flush();
            Leave();
            RaiseEvent(new RoutedEventArgs(EditEndedEvent, this));
        }

        internal void CancelEdit()
        {
            BindingExpression expression = GetBindingExpression(ContentProperty);
            Validation.ClearInvalid(expression);
            expression.UpdateTarget();
            Leave();
        }

        internal void Flush()
        {
            BindingExpression expression = GetBindingExpression(ContentProperty);
            if (expression.IsDirty)
                expression.UpdateSource();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
                Grid.SetCurrent(ParentRow.Item, ParentColumn);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            bool current = IsCurrent;
            Focus();
            Grid.SetCurrent(ParentRow.Item, ParentColumn);
            if (ParentRow is DataRow)
                Grid.SelectedItem = ParentRow.Item;
            if (current)
                Grid.TryBeginEdit();
        }

        private void Leave()
        {
            bool focused = IsKeyboardFocusWithin;
            Grid.Root.EditCell = null;
            ContentTemplate = (ParentColumn as Column)?.CellContentTemplate;
            if (focused)
                Focus();
        }

        private static DataTemplate CreateTextEditor()
        {
            var box = new FrameworkElementFactory(typeof(TextBox));
            box.SetBinding(TextBox.TextProperty, new CellEditorBindingExtension());
            return new DataTemplate { VisualTree = box };
        }
    }
}
