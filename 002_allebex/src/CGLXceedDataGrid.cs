/*
 * Extends the Xceed WPF data grid with bindable label, mandatory, auto-return-edit and key-search
 * settings, a bubbling validation event, and automatic column minimum widths. Scrolling, wheel
 * moves, selection changes and detail expansion call UpdateColumnsASync. That method queues
 * UpdateColumns at SystemIdle priority and uses isUpdatingColumnsASync so that only one pass is
 * queued at a time. Item and source changes instead set layoutUpdateNeeded, which the
 * layout-updated handler consumes once the grid is neither editing nor loading. Keyboard handling
 * adds first-character row search, Return as double-click in read-only grids, and Return/Tab
 * moving to the first editable cell. The column classes at the end get their edit and content
 * templates from application resources through InitColumn.
 */
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.DataGrid.Export;
using Xceed.Wpf.DataGrid.ValidationRules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Dynamic;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace allebex
{
    public partial class CGLXceedDataGrid : DataGridControl
    {
        /// <summary>
        /// Registers the dependency properties and the routed event once for the type.
        /// KeySearchColumn defaults to -1, which OnPreviewKeyDown treats as key search switched
        /// off. Overriding DefaultStyleKey makes WPF look up the default style by this class
        /// instead of the base grid.
        /// </summary>
        static CGLXceedDataGrid()
        {
            LabelTextProperty =     DependencyProperty.Register("LabelText", typeof(string), typeof(CGLXceedDataGrid));
            IsMandatoryProperty =   DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLXceedDataGrid));
            AutoReturnEditProperty = DependencyProperty.Register("AutoReturnEdit", typeof(bool), typeof(CGLXceedDataGrid));
            KeySearchColumnProperty = DependencyProperty.Register("KeySearchColumn", typeof(int), typeof(CGLXceedDataGrid), new PropertyMetadata(-1));
            CGDataValidationEvent = EventManager.RegisterRoutedEvent("CGDataValidation", RoutingStrategy.Bubble, typeof(CGDataValidationEventHandler), typeof(CGLXceedDataGrid));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLXceedDataGrid), new FrameworkPropertyMetadata(typeof(CGLXceedDataGrid)));
        }

        public string                   LabelText               { get { return (string)GetValue(LabelTextProperty); }       set { SetValue(LabelTextProperty, value); } }
        public bool                     IsMandatory             { get { return (bool)GetValue(IsMandatoryProperty); }       set { SetValue(IsMandatoryProperty, value); } }
        public bool                     AutoReturnEdit          { get { return (bool)GetValue(AutoReturnEditProperty); }    set { SetValue(AutoReturnEditProperty, value); } }
        public int                      KeySearchColumn         { get { return (int)GetValue(KeySearchColumnProperty); }    set { SetValue(KeySearchColumnProperty, value); } }
        /// <summary>
        /// CGDataValidation uses the bubble strategy, so handlers attached on any ancestor element
        /// also receive it.
        /// </summary>
        public event CGDataValidationEventHandler     CGDataValidation        { add { AddHandler(CGDataValidationEvent, value); } remove { RemoveHandler(CGDataValidationEvent, value); } }

        protected override void     OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Puts the application's ToolTip, ScrollBar, ComboBoxItem and CheckBox styles into the
            // grid's own resources under their type keys, so implicit styling inside the grid
            // finds them here first.
            Resources.Add(typeof(ToolTip),      Application.Current.TryFindResource(typeof(ToolTip)) as Style);
            Resources.Add(typeof(ScrollBar),    Application.Current.TryFindResource(typeof(ScrollBar)) as Style);
            Resources.Add(typeof(ComboBoxItem), Application.Current.TryFindResource(typeof(ComboBoxItem)) as Style);
            Resources.Add(typeof(CheckBox),     Application.Current.TryFindResource(typeof(CheckBox)) as Style);					
        }
        /// <summary>
        /// Runs the helper's validation check on the control only when forced or when the grid
        /// updates its source at cell end-edit. It then always raises CGDataValidation and returns
        /// the Result the handlers left. The Return/Tab path treats a non-null result as a failure
        /// and stops.
        /// </summary>
        public string               InvokeDataValidation(Control c, bool force = false)
        {
            if (force || UpdateSourceTrigger == DataGridUpdateSourceTrigger.CellEndingEdit)
                CGHelper.HasValidationErrors(c);
            CGDataValidationEventArgs e = new CGDataValidationEventArgs(CGDataValidationEvent, this, c);
            RaiseEvent(e);
            return e.Result;
        }

        public static CGLTextBox   FindTextBox(Cell cell) { return CGHelper.FindChild<CGLTextBox>(cell, "PART_TextBox"); }
        public static CGLComboBox  FindComboBox(Cell cell) { return CGHelper.FindChild<CGLComboBox>(cell, "PART_ComboBox"); }
        /// <summary>
        /// Only text columns carry MaxLength, so for any other column type at that index the call
        /// has no effect.
        /// </summary>
        public void         SetMaxLength(int col, int maxlength)
        {
            var column = Columns[col];
            if (column is CGLXceedDataGridTextColumn)
                (column as CGLXceedDataGridTextColumn).MaxLength = maxlength;
        }
        // Columns Width calculation ---------------------------------------
        private void CGLXceedDataGrid_LayoutUpdated(object sender, EventArgs e)
        {
            // Runs the deferred width pass only after items or the source changed. While the grid
            // is busy the flag stays set, so the pass is retried on a later layout update.
            if (layoutUpdateNeeded && !IsBusy())
            {
                layoutUpdateNeeded = false;
                UpdateColumnsASync();
            }
        }
        private bool IsBusy()
        {
            // Busy means an edit is in progress or the data connection is in any state other than
            // idle; width passes are put off in both cases.
            return IsBeingEdited || ConnectionState != DataGridConnectionState.Idle;
        }
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            layoutUpdateNeeded = true;
        }
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            layoutUpdateNeeded = true;
        }
        /// <summary>
        /// The cast expects View to be a TableflowView. Row container height is the font size plus
        /// 9 under the Kaskade theme and 5 otherwise, so FontSize 12 gives rows 21 or 17 high. All
        /// clipboard exporters are replaced by a single CSV exporter for plain text, without column
        /// headers and with the null character as text qualifier.
        /// </summary>
        private void CGLXceedDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            TableflowView tableView = View as TableflowView;
            tableView.ContainerHeight = FontSize + (CGHelper.Theme == CGTheme.Kaskade ? 9 : 5);
            tableView.AllowColumnChooser = false;
            ClipboardExporters.Clear();
            CsvClipboardExporter ce = new CsvClipboardExporter();
            ce.IncludeColumnHeaders = false;
            ce.FormatSettings.TextQualifier = '\0';
            ClipboardExporters[System.Windows.DataFormats.Text] = ce;
        }
		public override void OnApplyTemplate()
        {
            // In design mode the template is not applied at all, and sv stays unset.
            if (inDesignMode)
                return;
            base.OnApplyTemplate();
            // sv caches the template's scroll viewer; the scroll, wheel and drag handlers all read
            // it.
            sv = Template.FindName("PART_ScrollViewer", this) as ScrollViewer;
            // Passing true for handledEventsToo makes the mouse-up handler run even when the grid
            // has already handled the click.
            sv.AddHandler( MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollViewerMouseUp_Handler), true);
            sv.AddHandler( PreviewMouseWheelEvent, new MouseWheelEventHandler(ScrollBar_MouseWheelHandler));
            // Listening to CommandManager.ExecutedEvent with handledEventsToo lets
            // OnToggleDetailExpansion see the detail command even after the grid has executed it.
            AddHandler(CommandManager.ExecutedEvent, new ExecutedRoutedEventHandler(OnToggleDetailExpansion), true);
            // In an editable grid, each non-read-only Column gets a new writable binding to its
            // FieldName, so cell edits are written back to that field.
            if (!ReadOnly)
                foreach(var c in Columns)
                {
                    Column cc = c as Column;
                    if (cc == null || cc.ReadOnly)
                        continue;
                    DataGridBindingInfo bi = new DataGridBindingInfo();
                    bi.ReadOnly = false;
                    bi.Path = new PropertyPath(cc.FieldName);
                    cc.DisplayMemberBindingInfo = bi;
                }
        }
        /// <summary>
        /// Runs on the first mouse-up in the scroll viewer. It attaches the wheel and mouse-up
        /// handlers to the vertical scroll bar found in the scroll viewer's template and runs a
        /// synchronous width pass. It then removes itself, so those scroll bar handlers are added
        /// only once.
        /// </summary>
        private void ScrollViewerMouseUp_Handler(object sender, MouseButtonEventArgs args)
        {
            // Quando l'utente muove la scrollbar verticale, tutte le sue colonne devono ritrovare il valore di default,
            // perchè la eventuale ridimensione si applica ai soli oggetti già visualizzati.
            verticalScrollBar = sv.Template.FindName("PART_VerticalScrollBar", sv) as ScrollBar;
            verticalScrollBar.AddHandler(PreviewMouseWheelEvent, new MouseWheelEventHandler(ScrollBar_MouseWheelHandler), true);
            verticalScrollBar.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollBarMouseUp_Handler), true);
            UpdateColumns();
            sv.RemoveHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollViewerMouseUp_Handler));
        }
        /// <summary>
        /// Queues a deferred width pass, but only once the grid is loaded, so columns are refitted
        /// to the rows now in view.
        /// </summary>
        private void ScrollBarMouseUp_Handler(object sender, MouseButtonEventArgs args)
        {
            if(IsLoaded)
                UpdateColumnsASync();
        }
        private void ScrollBar_MouseWheelHandler(object sender, MouseWheelEventArgs args)
        {
            if (IsLoaded)
                UpdateColumnsASync();
        }
        /// <summary>
        /// Before Loaded the change is dropped entirely and the base handler is not called. After
        /// loading, each change calls the base handler and then queues a width pass.
        /// </summary>
        protected override void OnSelectionChanged(DataGridSelectionChangedEventArgs e)
        {
            if (!IsLoaded)
                return;
            base.OnSelectionChanged(e);
            UpdateColumnsASync();
        }
        protected override void OnCurrentChanged(DataGridCurrentChangedEventArgs e)
        {
            base.OnCurrentChanged(e);
            // When the old current item was a DataTemplate and the new one is in Items, the grid
            // scrolls to the last item and then to the new one. This order matters: reversed, the
            // view would end on the last item.
            if (e.OldCurrent is DataTemplate && Items.IndexOf(e.NewCurrent) >= 0)
            {
                BringItemIntoView(Items[Items.Count - 1]);
                BringItemIntoView(e.NewCurrent);
            }
        }

        private double  GetColumnTitleWidth(ColumnBase c) { return CGHelper.TextWidth(c.Title as string, this); }
        /// <summary>
        /// Uses the column's own GetFittedWidth only for pixel-sized columns. For other width
        /// units, or when the fit is negative, it falls back to the title text width plus 12. For
        /// example, a star-sized column whose title is 40 pixels wide gets 52.
        /// </summary>
        private double  DoGetFittedWidth(ColumnBase c)
        {
            double w = (c.Width.UnitType == ColumnWidthUnitType.Pixel ) ? c.GetFittedWidth() : -1;
            if(w < 0)
                w = GetColumnTitleWidth(c) + 12;
            return w;
        }
        /// <summary>
        /// For a visible column with a positive fitted width, the value plus 4 becomes MinWidth,
        /// capped at MaxWidth when MaxWidth is positive, and only when that raises MinWidth.
        /// Raising it sets changed. Example: fit 80, MaxWidth 70, MinWidth 50 gives 84, capped to
        /// 70, so MinWidth becomes 70. Hidden columns get zero MinWidth and Width without setting
        /// changed. A NullReferenceException ends the loop, and columns already processed keep
        /// their new values.
        /// </summary>
        private void	DoUpdateColumns(ColumnCollection columns, ref bool changed)
        {
#region	Column width
            try
            {
                foreach(var c in columns)
                {
                    if(c.Visible)
                    {
                        double w = DoGetFittedWidth(c);
					    double min = w;
                        if (w > 0)
                        {
                            min += 4;
                            if(c.MaxWidth > 0 && min > c.MaxWidth)
                                min = c.MaxWidth;
                            if(min > c.MinWidth)
                            {
							    c.MinWidth = min;
                                changed = true;
                            }
                        }
                    }
                    else
                    {
                        c.MinWidth = 0;
                        c.Width = 0;
                    }
                }
            }
            catch(NullReferenceException) { }
#endregion			
        }
        /// <summary>
        /// Walks the detail configuration tree depth first, fitting each level's columns before its
        /// nested configurations; changed gathers results from the whole tree.
        /// </summary>
        private void    DoUpdateColumns(DetailConfigurationCollection confs, ref bool changed)
        {
            foreach(DetailConfiguration conf in confs)
            {
                DoUpdateColumns(conf.Columns, ref changed);
                DoUpdateColumns(conf.DetailConfigurations, ref changed);
            }
        }
        public void     UpdateColumns()
        {
            if (inDesignMode) return;
            // The busy check applies only to a queued pass; a direct call runs even while editing.
            // Returning here clears the queued flag, so a later request can queue another pass.
            if (isUpdatingColumnsASync && IsBusy()) //if busy, try to update at the next LayoutUpdated event by keeping the flag alive and exit.
            {
                isUpdatingColumnsASync = false;
                return;
            }
            bool changed = false;
            DoUpdateColumns(Columns, ref changed);
            DoUpdateColumns(DetailConfigurations, ref changed);
            // Only when some MinWidth grew is the logical parent asked to remeasure, so the new
            // minimums reach the surrounding layout. The cast expects that parent to be a
            // UIElement.
            if (changed)
                (LogicalTreeHelper.GetParent(this) as UIElement).InvalidateMeasure();
            // Clearing the flag at the end lets the next UpdateColumnsASync queue a new pass.
            isUpdatingColumnsASync = false;
        }
        public void     UpdateColumnsASync()
        {
            // Combines repeated requests: while a pass is queued, further calls return at once.
            // SystemIdle priority lets the pass run only after the dispatcher has finished
            // higher-priority work such as input and layout.
            if (!isUpdatingColumnsASync)
            {
                isUpdatingColumnsASync = true;
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(this.UpdateColumns));
            }
        }

        // Detail gestionale -----------------------------------------------
        protected void OnToggleDetailExpansion(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the detail expand/collapse command triggers a width pass, because expanded
            // details show columns that also need fitting.
            if (e.Command == DataGridCommands.ToggleDetailExpansion)
                UpdateColumnsASync();
        }

        // Per cancellare qualsivoglia cella in modifica nelle griglie contenute:
        public static void CancelAllEdit(UIElement parent)
        {
            // Recurses through the logical tree. When it reaches a DataGridControl it cancels that
            // grid's edit and does not descend further, so grids below a grid in the logical tree
            // are not visited. Children that are not UIElements are skipped.
            foreach(object o in LogicalTreeHelper.GetChildren(parent))
            {
                UIElement e = o as UIElement;
                if (e != null)
                {
                    DataGridControl dg = e as DataGridControl;
                    if (dg != null)
                        SafeCancelEdit(dg);
                    else
                        CancelAllEdit(e);
                }
            }
        }
        public static void SafeCancelEdit(DataGridControl dg)
        {
            // Does nothing for a null grid or when the grid has no current context.
            if (dg != null && dg.CurrentContext != null)
            {
                // CancelEdit(TryCommitCancelEdit) in caso di errori di validazione non esce dalla modifica se non al secondo tentativo
                // e può svuotare i campi modificati: si usa quindi la CancelEdit semplice.
                dg.CurrentContext.CancelEdit();
            }
        }
        // Keyboard management: -------------------------------
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The base handler runs first. The key then goes through three stages: key search,
            // read-only Return handling, and edit navigation with Return, Tab and the arrow keys.
            base.OnPreviewKeyDown(e);
            // Key search: impostata la colonna di ricerca (KeySearchColumn), con griglia o colonna in readonly,
            // una lettera o cifra cerca la riga successiva il cui valore inizia con quel carattere
            // (case insensitive), filtrando i tag Bold, Italic e Underline.
            // Se non c'è nessuna riga corrente si parte dall'inizio della griglia. Una volta trovata la riga viene selezionata.
            if (KeySearchColumn >= 0)
            {
                // Anzitutto il codice lettera:
                char c = CGHelper.GetCharFromKey(e.Key);
                if (char.IsLetterOrDigit(c))
                {
                    c = char.ToLower(c);
                    Column cc = Columns[KeySearchColumn] as Column;
                    if (cc != null)
                    {
                        if (ReadOnly || cc.ReadOnly)
                        {
                            int t = Items.Count;
                            int s = Items.IndexOf(CurrentItem);
                            // With no current item, s becomes t-1 and the bound becomes t+1, so j
                            // runs over every row starting at 0. Example: t=3 with no current item
                            // gives s=2, and i=1..3 gives j=0,1,2. With t=0 the bound is 1 and the
                            // loop does not run.
                            int n = s < 0 ? t + 1 : t;
                            if (s < 0)
                                s = t - 1;
                            // The binder is created at the first dynamic row and reused for the
                            // rest of the scan, since the field name does not change.
                            TrivialGetMemberBinder tgmb = null;
                            for (int i = 1; i < n; i++)
                            {
                                // This wraps around the item list. Because i starts at 1, the
                                // current row itself is never tested. For example, with t=5 and
                                // s=3 the rows tried are 4, 0, 1, 2. With no items, or one item
                                // that is current, the loop does not run.
                                int j = (i + s) % t;
                                object o = Items[j];
                                string value = null;
                                // DataRowView rows are read by column name and dynamic objects
                                // through TryGetMember. Any other row type, or a value that is not
                                // a string, leaves value null, and that row is skipped.
                                DataRowView drv = o as DataRowView;
                                if (drv != null)
                                    value = drv[cc.FieldName] as string;
                                else
                                {
                                    DynamicObject dyn = o as DynamicObject;
                                    if (dyn != null)
                                    {
                                        // Nota bene: dyn.GetMemberNames() c'è, ma ci sarebbero da vedere performance rispetto a questo approccio
                                        // inutilmente complesso per evitare una exception di metodi dinamici non supportati:
                                        if (tgmb == null)
                                            tgmb = new TrivialGetMemberBinder(cc.FieldName);
                                        object o2 = null;
                                        dyn.TryGetMember(tgmb, out o2);
                                        value = o2 as string;
                                    }
                                }
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // Only these exact opening tags are removed. A value made only
                                    // of such tags becomes empty and is skipped by the second
                                    // check.
                                    value = value.Replace(@"<Bold>", @"").Replace(@"<Italic>", @"").Replace(@"<Underline>", @"");
                                    if (!string.IsNullOrEmpty(value) && char.ToLower(value[0]) == c)
                                    {
                                        // The key is marked handled at once. Setting the current
                                        // and selected item is put off to Background priority. The
                                        // scan stops at the first match and the next search starts
                                        // after the new current row, so repeated presses of one
                                        // letter step through the matching rows.
                                        e.Handled = true;
                                        Dispatcher.BeginInvoke((Action)( () =>
                                        {
                                            CurrentItem = o;
                                            SelectedItem = o;
                                            BringItemIntoView(o);
                                        }), System.Windows.Threading.DispatcherPriority.Background);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // In a read-only grid, Return becomes a synthetic left-button PreviewMouseDoubleClick
            // raised on the grid with the selected item as source. The method returns for every
            // key here, so none of the edit navigation below runs.
            if (ReadOnly)
            {
                // se siamo in readonly non vogliamo neppure che la space bar o return
                // generino edit di sorta:
                if (e.Key == Key.Return)
                {
                    MouseButtonEventArgs eventArg = new MouseButtonEventArgs(Mouse.PrimaryDevice, e.Timestamp, MouseButton.Left);
                    eventArg.RoutedEvent = PreviewMouseDoubleClickEvent;
                    eventArg.Source = SelectedItem;
                    RaiseEvent(eventArg);
                    e.Handled = true;
                }
                return;
            }
            // Multi-line text boxes keep Return for new lines, so navigation is skipped for keys
            // coming from one.
            TextBox tb = e.OriginalSource as TextBox;
            if (tb != null && tb.AcceptsReturn)
                return;
            // Gestione di default: ritorno con autoedit apre la editing di una colonna editabile
            // che inizia da sinistra, va poi a capo selezionando la prima cella editabile di riga successiva.
            if (AutoReturnEdit)
            {
                // Because && binds tighter than ||, Tab qualifies only on the last visible column,
                // while Return qualifies in any column; both need no modifier keys. Tab in the
                // second of five columns does not match and falls through to the arrow-key check,
                // which ignores it.
                if ((e.Key == Key.Return || e.Key == Key.Tab 
                    && VisibleColumns[VisibleColumns.Count-1] == CurrentColumn)
                    && Keyboard.Modifiers == ModifierKeys.None)
                {
                    // Forced validation runs first; a non-null result returns with the key
                    // unhandled and nothing committed.
                    if(InvokeDataValidation(e.OriginalSource as Control, true) != null)
                        return;
                    // Commits the pending insert or edit on the collection view; the cast expects
                    // ItemsSource to be a DataGridCollectionViewBase.
                    DataGridCollectionViewBase view = ItemsSource as DataGridCollectionViewBase;
                    if (view.IsAddingNew)
                        view.CommitNew();
                    else if (view.IsEditingItem)
                        view.CommitEdit();
                    // For Tab the cell edit is also ended, with any failure only traced, and the
                    // key is marked handled so no further routing acts on it; Return is not marked
                    // handled.
                    if(	e.Key == Key.Tab)
					{
						try
						{
							if (CurrentContext != null)
								CurrentContext.EndEdit();
						}
						catch(Exception ee)
                        {
                            CGHelper.CGWPFTrace("CGLXceedDataGrid.OnPreviewKeyDown2", ee);
                        }
						e.Handled = true;
					}
                    // The first visible column that is not read-only becomes current and enters
                    // edit. This runs at Background priority, after the commit and the key event
                    // have finished. Example: with columns Code (read-only), Name, Qty, editing
                    // starts in Name. If every visible column is read-only, nothing is queued.
                    foreach (var c in VisibleColumns)
                    {
                        if (!c.ReadOnly)
						{
                            Dispatcher.BeginInvoke((Action)(() =>
                            {
							    CurrentColumn = c;
                                BringItemIntoView(c);
                                TryBeginEdit();
                            }), System.Windows.Threading.DispatcherPriority.Background);
                            return;
                        }
                    }
                }
            }
            // Gestione di default: spostamento tra righe mediante comandi verticali sulla griglia
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    // Se edito una cella devo fare le verifiche di validità;
                    // nel caso trovi il combo in edit con la lista aperta mi limito ad uscire.
                    if (IsBeingEdited)
                    {
                        if (e.OriginalSource as ComboBox is ComboBox c && c.IsDropDownOpen || e.OriginalSource is ComboBoxItem)
                            return;
                        // A source with validation errors stops the move before EndEdit, leaving
                        // the edit open.
                        if (CGHelper.HasValidationErrors(e.OriginalSource))
						        return;
						try
						{
							if (CurrentContext != null)
							{
								// TryBeginEdit is queued with the default Normal priority, so it
								// runs only after the current key event has finished routing
								// through the grid.
								CurrentContext.EndEdit();
                                // Quindi lasciamo il focus alla griglia, in seguito recuperiamo per ri-attivare l'edit:
                                Dispatcher.BeginInvoke((Action)TryBeginEdit);
							}
						}
						catch(Exception ee)
                        {
                            CGHelper.CGWPFTrace("CGLXceedDataGrid.OnPreviewKeyDown", ee);
                        }
                    }
                }
            }
        }
        // BeginEdit che ignora le DataGridException:
		private void TryBeginEdit()
		{
			try
			{
				// A DataGridException from BeginEdit is swallowed, so the queued callers simply
				// leave the cell out of edit when it cannot start.
				BeginEdit();
			}
			catch(DataGridException)
			{ }
		}
        // Base template Column
        internal static void        InitColumn(Column c,
                                        string edittemplate,
                                        string contenttemplate,
                                        bool validation)
        {
            // A non-null edit template key gives the column a cell editor, taking the template
            // from application resources and opening with Space or Insert. A null key makes the
            // column read-only instead. A content template that is not found leaves
            // CellContentTemplate null. With validation on, the shared cell rule is added to the
            // existing rules.
            if (edittemplate != null)
            {
                c.CellEditor = new CellEditor();
                c.CellEditor.EditTemplate = Application.Current.TryFindResource(edittemplate) as DataTemplate;
                var activationGesture = new KeyActivationGesture() { Key = Key.Space };
                c.CellEditor.ActivationGestures.Add(activationGesture);
                activationGesture = new KeyActivationGesture() { Key = Key.Insert };
                c.CellEditor.ActivationGestures.Add(activationGesture);
            }
            else
                c.ReadOnly = true;
		    c.CellContentTemplate = Application.Current.TryFindResource(contenttemplate) as DataTemplate; 
            // Aggiunto ValidationRule di default
            if (validation)
                c.CellValidationRules.Add(new CGLXceedDataGridCellValidationRule());
        }
        // Utilities per liste d'oggetti e in special modo DataRowView -----------
        // Un DataRowView è espandibile solo se ha righe figlie; gli altri oggetti lo sono sempre.
        public static bool          IsExpandable(object item)
        {
            DataRowView drv = item as DataRowView;
            if (drv != null)
            {
                System.Data.DataRow dr = drv.Row;
                if (dr != null)
                {
                    // A table without child relations falls through to true, as does a null Row.
                    // With relations, the row must have child rows in at least one of them.
                    int count = drv.DataView.Table.ChildRelations.Count;
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                            if (dr.GetChildRows(drv.DataView.Table.ChildRelations[i]).Length > 0)
                                return true;
                        return false;
                    }
                }
            }
            return true;
        }
        protected override void     OnDragOver (DragEventArgs e)
        {
            base.OnDragOver(e);
            var p = e.GetPosition(this);
            // Auto-scrolls while dragging. A pointer within one row height of the top scrolls up
            // half a row height; one within a row height of the bottom scrolls down half a row
            // height. The offset is clamped to 0 and to ExtentHeight minus ViewportHeight.
            // Example: row height 20 and offset 5 give a target of -5, clamped to 0. Each DragOver
            // moves one step, so holding at an edge keeps scrolling.
            double height = (View as TableflowView).ContainerHeight;
            if (p.Y < height)
            {
                var dy = sv.VerticalOffset - height / 2;
                if (dy < 0)
                    dy = 0;
                sv.ScrollToVerticalOffset(dy);
            }
            else
            if (p.Y > (this.ActualHeight - height))
            {
                var dy = sv.VerticalOffset + height / 2;
                var d = sv.ExtentHeight - sv.ViewportHeight;
                if (dy >d)
                    dy = d;
                sv.ScrollToVerticalOffset(dy);
            }
        }
    }
    // Nuova colonna: TextColumn
    public partial class CGLXceedDataGridTextColumn : Xceed.Wpf.DataGrid.Column
    {
        public CGTextClass TextClass
        {
            get { return (CGTextClass)GetValue(TextClassProperty); }
            set { SetValue(TextClassProperty, value); }
        }
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }
        static CGLXceedDataGridTextColumn()
        {
            // TextClass reuses the CGData property through AddOwner, keeping the same property
            // identity. MaxLength is newly registered with the int default 0 and is set through
            // SetMaxLength.
            TextClassProperty = CGData.TextClassProperty.AddOwner(typeof(CGLXceedDataGridTextColumn));
            MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(CGLXceedDataGridTextColumn));
        }
    }
    // Nuove colonne con combo: sono due tipi differenti, uno classico e uno con una selezione di tipo indexata.
    public partial class CGLXceedDataGridComboColumnBase : Xceed.Wpf.DataGrid.Column
    {
        static CGLXceedDataGridComboColumnBase()
        {
            // ItemsSource and DisplayMemberPath reuse ItemsControl's properties through AddOwner,
            // so they keep the same property identity as on an ItemsControl. ItemsMemberPath is a
            // new string property with a null default.
            ItemsSourceProperty = ItemsControl.ItemsSourceProperty.AddOwner(typeof(CGLXceedDataGridComboColumnBase));
            DisplayMemberPathProperty = ItemsControl.DisplayMemberPathProperty.AddOwner(typeof(CGLXceedDataGridComboColumnBase));
            ItemsMemberPathProperty = DependencyProperty.Register("ItemsMemberPath", typeof(string), typeof(CGLXceedDataGridComboColumnBase));
	    }

        public IEnumerable  ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public string       DisplayMemberPath { get { return (string)GetValue(DisplayMemberPathProperty); } set { SetValue(DisplayMemberPathProperty, value); } }
        public string       ItemsMemberPath { get { return (string)GetValue(ItemsMemberPathProperty); } set { SetValue(ItemsMemberPathProperty, value); } }
    }
    /// <summary>
    /// Passes non-null edit and content template keys and turns validation on, so InitColumn never
    /// marks this column read-only and always adds the cell validation rule.
    /// </summary>
    public class CGLXceedDataGridComboColumn : CGLXceedDataGridComboColumnBase
    {   public CGLXceedDataGridComboColumn()
        {   CGLXceedDataGrid.InitColumn(this,
            "CGLXceedDataGridComboColumnCellEditorTemplate",
            "CGLXceedDataGridComboColumnCellContentTemplate",
            true);
        }
    }
    /// <summary>
    /// Differs from the plain combo column only in the resource keys of its edit and content
    /// templates.
    /// </summary>
    public class CGLXceedDataGridIndexComboColumn : CGLXceedDataGridComboColumnBase
    {   public CGLXceedDataGridIndexComboColumn()
        {   CGLXceedDataGrid.InitColumn(this,
            "CGLXceedDataGridIndexComboColumnCellEditorTemplate",
            "CGLXceedDataGridIndexComboColumnCellContentTemplate",
            true);
        }
    }
}
