/*
 * Provides WPF pieces for data entry: value converters that format and parse bound strings through
 * CGData according to a text class, a DataGrid subclass with custom columns, and a DatePicker
 * subclass. Before the grid commits a cell edit, it lets outside handlers refuse the entry through
 * a bubbling routed event. Otherwise it commits the whole row itself and raises a second event
 * once the cell has left edit mode. The text and combo columns build CGLTextBox and CGLComboBox
 * editors bound to a Data property rather than Text. The date picker binds its own Text to its
 * Data property in OnLoaded, so Data must be read or set only after loading for the conversion and
 * validation to apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Threading;

namespace allebex
{
    /// <summary>
    /// Binding converter that delegates both directions to the CGData instance supplied as
    /// ConverterParameter. The value must be a string, or null, which the cast lets through, and
    /// the parameter must be a CGData, or the casts throw InvalidCastException.
    /// </summary>
    public class CGDataConverter : IValueConverter
    {
        public CGDataConverter()
        {

        }

        /// <summary>
        /// Formats the bound data string for display; ConvertBack below turns edited text back into
        /// the data string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String s = (String)value;
            return ((CGData)parameter).Convert(s);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String s = (String)value;
            return ((CGData)parameter).ConvertBack(s);
        }
    }

    /// <summary>
    /// Stateless form of CGDataConverter: the parameter is only a CGTextClass value, and the static
    /// CGData overloads do the formatting and parsing. The text column's display binding and the
    /// date picker's Text binding pass their text class as the parameter.
    /// </summary>
    public class CGTextClassConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String s = (String)value;
            return CGData.Convert((CGTextClass)parameter, s);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String s = (String)value;
            return CGData.ConvertBack((CGTextClass)parameter, s);
        }
    }

    /// <summary>
    /// Decides whether the helper button next to an input is shown. Numeric, amount, date, birthday
    /// and tooth classes show it, and every other class collapses it. The value must be a boxed
    /// CGTextClass, or the cast throws.
    /// </summary>
    public class CGTextClassToCalculatorVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((CGTextClass)value)
            {
                case CGTextClass.Double:
                case CGTextClass.Fix1:
                case CGTextClass.Fix2:
                case CGTextClass.Fix4:
                case CGTextClass.VzFix2:
                case CGTextClass.VzFix4:
                case CGTextClass.Prozent:
                case CGTextClass.GebPkt:
                case CGTextClass.Faktor:
                case CGTextClass.Anz3:
                case CGTextClass.Anz4:
                case CGTextClass.Anz6:
                case CGTextClass.VzAnz3:
                case CGTextClass.MahnZins:
                case CGTextClass.P4Betrag:
                case CGTextClass.P6Betrag:
                case CGTextClass.P7Betrag:
                case CGTextClass.P10Betrag:
                case CGTextClass.Vz7Betrag:
                case CGTextClass.Pw:
                case CGTextClass.Umrechnung:
                case CGTextClass.DateDDMMYYYY:
                case CGTextClass.DateDDMMYY:
                case CGTextClass.DateDDMM:
                case CGTextClass.BirthdayDDMMYYYY:
                case CGTextClass.Tooth:
                case CGTextClass.ToothMilk:
                    return Visibility.Visible;
                default:
                    return Visibility.Collapsed;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Picks the helper button's tooltip from the same set of classes as the visibility converter,
    /// grouped into three texts: calculator for numbers and amounts, tooth input for the tooth
    /// classes, and calendar for the dates. Both switches must list the same classes, or a shown
    /// button gets an empty tooltip, or a hidden one gets a text.
    /// </summary>
    public class CGTextClassToCalculatorToolTipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((CGTextClass)value)
            {
                case CGTextClass.Double:
                case CGTextClass.Fix1:
                case CGTextClass.Fix2:
                case CGTextClass.Fix4:
                case CGTextClass.VzFix2:
                case CGTextClass.VzFix4:
                case CGTextClass.Prozent:
                case CGTextClass.GebPkt:
                case CGTextClass.Faktor:
                case CGTextClass.Anz3:
                case CGTextClass.Anz4:
                case CGTextClass.Anz6:
                case CGTextClass.VzAnz3:
                case CGTextClass.MahnZins:
                case CGTextClass.P4Betrag:
                case CGTextClass.P6Betrag:
                case CGTextClass.P7Betrag:
                case CGTextClass.P10Betrag:
                case CGTextClass.Vz7Betrag:
                case CGTextClass.Pw:
                case CGTextClass.Umrechnung:
                    return "Taschenrechner ein-/ausblenden";
                case CGTextClass.Tooth:
                case CGTextClass.ToothMilk:
                    return "Zahneingabe ein-/ausblenden";
                case CGTextClass.DateDDMMYYYY:
                case CGTextClass.DateDDMMYY:
                case CGTextClass.DateDDMM:
                case CGTextClass.BirthdayDDMMYYYY:
                    return "Kalender ein-/ausblenden";
                default:
                    return "";
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Adapts CGData.Validate to a WPF ValidationRule; the CGData instance is fixed when the rule
    /// is constructed.
    /// </summary>
    public class CGDataValidation : ValidationRule
    {
        private CGData m_CGData;

        public CGDataValidation(CGData cgdata)
        {
            this.m_CGData = cgdata;
        }

        /// <summary>
        /// The value is cast to string, so the rule only suits bindings whose proposed value is
        /// text.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            String s = (String)value;
            return m_CGData.Validate(s);
        }
    }

    public class MyBindValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            return new ValidationResult(false, "Composition count must be less than 50 when the period is set to Modern.");
        }
    }

    public class CGLDataGrid : DataGrid
    {
        /// <summary>
        /// Columns must be declared explicitly, since auto-generation is off. Users cannot reorder
        /// or sort columns or resize rows, so column indexes, such as those used by SetMaxLength,
        /// stay stable.
        /// </summary>
        public CGLDataGrid()
        {
            AutoGenerateColumns = false;
            CanUserReorderColumns = false;
            CanUserResizeRows = false;
            CanUserSortColumns = false;
        }
        /// <summary>
        /// Makes WPF look up the default style under this type instead of DataGrid's.
        /// </summary>
        static CGLDataGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLDataGrid), 
                                                        new FrameworkPropertyMetadata(typeof(CGLDataGrid)));
        }

        #region Properties
        /// <summary>
        /// Plain dependency properties with no metadata, so LabelText defaults to null and
        /// IsMandatory to false.
        /// </summary>
        public static readonly DependencyProperty LabelTextProperty = 
                    DependencyProperty.Register("LabelText", typeof(String), typeof(CGLDataGrid));
        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        public static readonly DependencyProperty IsMandatoryProperty =
                    DependencyProperty.Register("IsMandatory", typeof(Boolean), typeof(CGLDataGrid));
        public bool IsMandatory
        {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }
        #endregion

        #region Validation support
        /// <summary>
        /// Bubbling event, so a handler on the grid or on any ancestor receives the editing control
        /// and can refuse the entry by leaving a message in Result.
        /// </summary>
        public static readonly RoutedEvent CGDataValidationEvent =
                        EventManager.RegisterRoutedEvent("CGDataValidation", RoutingStrategy.Bubble,
                                                            typeof(CGDataValidationEventHandler),
                                                            typeof(CGLDataGrid));
        public event CGDataValidationEventHandler CGDataValidation
        {
            add { AddHandler(CGDataValidationEvent, value); }
            remove { RemoveHandler(CGDataValidationEvent, value); }
        }

        /// <summary>
        /// Raises the event synchronously and reads Result after every handler has run.
        /// OnCellEditEnding treats a null or empty Result as acceptance.
        /// </summary>
        public string InvokeDataValidation(Control c)
        {
            CGDataValidationEventArgs cgdatavalidateventargs = new CGDataValidationEventArgs(CGDataValidationEvent,
                                                                                                this,
                                                                                                c);
            RaiseEvent(cgdatavalidateventargs);
            return cgdatavalidateventargs.Result;
        }
        #endregion

        #region ExecutedCommitEdit support
        /// <summary>
        /// Bubbling event raised after a cell commit has actually finished, so listeners can react
        /// to a completed entry, for example by moving on.
        /// </summary>
        public static readonly RoutedEvent CGExecutedCommitEditEvent =
                        EventManager.RegisterRoutedEvent("CGExecutedCommitEdit", RoutingStrategy.Bubble,
                                                            typeof(CGExecutedCommitEditEventHandler),
                                                            typeof(CGLDataGrid));
        public event CGExecutedCommitEditEventHandler CGExecutedCommitEdit
        {
            add { AddHandler(CGExecutedCommitEditEvent, value); }
            remove { RemoveHandler(CGExecutedCommitEditEvent, value); }
        }

        /// <summary>
        /// True only while OnCellEditEnding runs its own row commit. Both overrides skip their
        /// extra work while it is set, so the nested CommitEdit neither re-runs the outside
        /// validation nor raises CGExecutedCommitEdit.
        /// </summary>
        private bool isManualEditCommit = false;

        /// <summary>
        /// The base handler runs first, so the cell's IsEditing state already reflects whether the
        /// commit succeeded when it is checked below.
        /// </summary>
        protected override void OnExecutedCommitEdit(ExecutedRoutedEventArgs e)
        {
            base.OnExecutedCommitEdit(e);

            if (!isManualEditCommit)
            {
                DataGridCell cell = (e.OriginalSource as DataGridCell);
                if (cell != null && !cell.IsEditing)
                {
                    // raise cgexecutedcommitedit only if press enter in cell and not error in validation
                    CGExecutedCommitEditEventArgs cgexecutedcommiteditargs = new CGExecutedCommitEditEventArgs(CGExecutedCommitEditEvent,
                                                                                                                this,
                                                                                                                e.OriginalSource);
                    RaiseEvent(cgexecutedcommiteditargs);
                }
            }
        }

        /// <summary>
        /// The order matters. Outside handlers are asked first, and a refusal cancels the ending.
        /// Only then is the flag raised around CommitEdit, because committing the row runs the
        /// grid's cell commit logic again, which would otherwise re-enter this method.
        /// </summary>
        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);

            if (!isManualEditCommit && e.EditAction == DataGridEditAction.Commit)
            {
                // A handler that refuses the entry leaves a message in Result; the cell stays in edit mode.
                if (!string.IsNullOrEmpty(InvokeDataValidation(e.EditingElement as Control)))
                {
                    e.Cancel = true;
                    return;
                }

                isManualEditCommit = true;

                // If the editor's binding reports a validation error, the row is not committed.
                // CGLDataGridTextColumn.CommitCellEdit then also refuses, keeping the cell
                // editing.
                if (!Validation.GetHasError(e.EditingElement))
                {
                    CommitEdit(DataGridEditingUnit.Row, true);
                }

                isManualEditCommit = false;
            }
        }
        #endregion

        /// <summary>
        /// col indexes Columns directly, so an index out of range throws
        /// ArgumentOutOfRangeException. Non-text columns are silently ignored. The value is copied
        /// into each editor only when GenerateEditingElement builds it, so an editor that is
        /// already open keeps its old limit.
        /// </summary>
        public void SetMaxLength(int col, int maxlength)
        {
            DataGridColumn c = Columns[col];
            if (c is CGLDataGridTextColumn)
            {
                (c as CGLDataGridTextColumn).MaxLength = maxlength;
            }
        }
    }

    public class CGLDataGridTextColumn : DataGridTextColumn
    {
        /// <summary>
        /// AddOwner reuses CGData's TextClass property and its metadata instead of registering a
        /// new one.
        /// </summary>
        public static readonly DependencyProperty TextClassProperty = CGData.TextClassProperty.AddOwner(typeof(CGLDataGridTextColumn));
        public CGTextClass TextClass
        {
            get { return (CGTextClass)GetValue(TextClassProperty); }
            set { SetValue(TextClassProperty, value); }
        }

        /// <summary>
        /// Default is 0; the value is copied into the editor's MaxLength.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
                    DependencyProperty.Register("MaxLength", typeof(int), typeof(CGLDataGridTextColumn));
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// The column's Binding is attached to the editor's Data property, not Text, so the editor
        /// converts between data and shown text itself. TextClass and MaxLength are set before the
        /// default min/max values and InitCGData run. If the style resource is not found,
        /// TryFindResource returns null and the text box keeps its default style.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            CGLTextBox tb = new CGLTextBox();
            tb.TextClass = TextClass;
            tb.MaxLength = MaxLength;
            tb.SetDefaultMinMaxValues();
            if (Binding != null)
            {
                BindingOperations.SetBinding(tb, CGLTextBox.DataProperty, Binding);
            }
            tb.Style = (Style)tb.TryFindResource("CGLTextBoxDataGridStyle");
            tb.InitCGData();

            // set event listener independent of CanUserDeleteRows
            tb.AddHandler(TextBox.PreviewLostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnPreviewLostKeyboardFocus));

            return tb;
        }

        /// <summary>
        /// The base TextBlock is kept, but its Text binding is replaced with a clone that formats
        /// the raw data by text class; amount classes are right-aligned. The clone leaves the
        /// column's own Binding, which the editor also uses, untouched; a Binding that is already
        /// in use cannot be changed.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            TextBlock tb = (TextBlock)base.GenerateElement(cell, dataItem);
            if (CGData.IsBetrag(TextClass))
            {
                tb.HorizontalAlignment = HorizontalAlignment.Right;
            }
            Binding b = (Binding)CGHelper.CloneBinding(Binding);
            b.ConverterParameter = TextClass;
            b.Converter = new CGTextClassConverter();
            tb.SetBinding(TextBlock.TextProperty, b);
            tb.Padding = new Thickness(2, 1, 0, 0);
            return tb;
        }

        /// <summary>
        /// A commit the base accepts is still refused while the editor carries a validation error,
        /// so the cell stays in edit mode with the error shown.
        /// </summary>
        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            bool b = base.CommitCellEdit(editingElement);
            if (b)
            {
                if (Validation.GetHasError(editingElement))
                {
                    b = false;
                }
            }
            return b;
        }

        /// <summary>
        /// Pushes the typed text to the source before focus leaves, so validation runs now rather
        /// than at commit. Marking the event handled cancels the focus change, keeping the user in
        /// an invalid cell until it is corrected.
        /// </summary>
        public void OnPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CGLTextBox c = sender as CGLTextBox;
            if (c != null)
            {
                c.GetBindingExpression(TextBox.TextProperty).UpdateSource();

                if (Validation.GetHasError(sender as FrameworkElement))
                {
                    e.Handled = true;
                }
            }
        }
    }

    public class CGLDataGridComboBoxColumn : DataGridComboBoxColumn
    {
        public static readonly DependencyProperty TextClassProperty = CGData.TextClassProperty.AddOwner(typeof(CGLDataGridComboBoxColumn));
        public CGTextClass TextClass
        {
            get { return (CGTextClass)GetValue(TextClassProperty); }
            set { SetValue(TextClassProperty, value); }
        }

        /// <summary>
        /// The editor gets the column's ItemsSource and DisplayMemberPath. TextBinding is cloned,
        /// because the original may already be in use, and forced to TwoWay so choices reach the
        /// source through Data. Without a TextBinding, the editor is left unbound.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            CGLComboBox cb = new CGLComboBox();
            cb.TextClass = TextClass;
            cb.ItemsSource = ItemsSource;
            cb.DisplayMemberPath = DisplayMemberPath;
            if (TextBinding != null)
            {
                Binding b = (Binding)CGHelper.CloneBinding(TextBinding);
                b.Mode = BindingMode.TwoWay;
                cb.SetBinding(CGLComboBox.DataProperty, b);
            }
            cb.Style = (Style)cb.TryFindResource("CGLComboBoxDataGridStyle");
            return cb;
        }

        /// <summary>
        /// Captures the current selection in the same form the column binds it: SelectedItem if
        /// SelectedItemBinding is set, else SelectedValue if SelectedValueBinding is set, else the
        /// text.
        /// </summary>
        private object GetComboBoxSelectionValue(ComboBox comboBox)
        {
            if (SelectedItemBinding != null)
            {
                return comboBox.SelectedItem;
            }

            if (SelectedValueBinding != null)
            {
                return comboBox.SelectedValue;
            }

            return comboBox.Text;
        }

        /// <summary>
        /// Focuses the combo box and captures its selection before opening the drop-down. The grid
        /// hands the returned value back when the edit is cancelled, so it must be taken before the
        /// user can change anything. The base preparation is not called.
        /// </summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            ComboBox comboBox = editingElement as ComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();

                object originalSelection = GetComboBoxSelectionValue(comboBox);
                comboBox.IsDropDownOpen = true;
                return originalSelection;
            }
            return null;
        }
    }

    /// <summary>
    /// Combo column whose choices come from the row itself. DisplayMemberPath holds a numeric
    /// column index, not a property path. For example, with DisplayMemberPath "2" and row element 2
    /// equal to "A\tB\tC", the choices are A, B and C.
    /// </summary>
    public class CGLDataGridComboBoxColumn2 : DataGridComboBoxColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            ComboBox cb = (ComboBox)base.GenerateElement(cell, dataItem);
            SetItemsSource(cb, dataItem);
            // Cleared because the path holds an index and the items are plain strings, which a
            // property path would not resolve against.
            cb.DisplayMemberPath = null;
            return cb;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            CGLComboBox cb = new CGLComboBox();
            SetItemsSource(cb, dataItem);
            if (TextBinding != null)
            {
                Binding b = (Binding)CGHelper.CloneBinding(TextBinding);
                b.Mode = BindingMode.TwoWay;
                cb.SetBinding(CGLComboBox.DataProperty, b);
            }
            cb.Style = (Style)cb.TryFindResource("CGLComboBoxDataGridStyle");
            return cb;
        }

        /// <summary>
        /// Rows that are not enumerable leave ItemsSource unset. A DisplayMemberPath that is not
        /// numeric makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private void SetItemsSource(ComboBox cb, object dataItem)
        {
            if (dataItem is IEnumerable)
            {
                String s = CGHelper.GetFromEnumerable(dataItem as IEnumerable, Convert.ToInt32(DisplayMemberPath)).ToString();
                string[] es = (s.Split(new char[] { '\t' }));
                cb.ItemsSource = es;
            }
        }

        /// <summary>
        /// Same priority as in CGLDataGridComboBoxColumn: selected item, then selected value, then
        /// text.
        /// </summary>
        private object GetComboBoxSelectionValue(ComboBox comboBox)
        {
            if (SelectedItemBinding != null)
            {
                return comboBox.SelectedItem;
            }

            if (SelectedValueBinding != null)
            {
                return comboBox.SelectedValue;
            }

            return comboBox.Text;
        }

        /// <summary>
        /// Captures the selection before opening the drop-down, because the grid uses the returned
        /// value to restore the cell on cancel.
        /// </summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            ComboBox comboBox = editingElement as ComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();

                object originalSelection = GetComboBoxSelectionValue(comboBox);
                comboBox.IsDropDownOpen = true;
                return originalSelection;
            }
            return null;
        }
    }

    /// <summary>
    /// Both styles are based on the application's implicit CheckBox style, if one exists. The
    /// display style makes the box neither hit-testable nor focusable, so clicks reach the cell and
    /// the value changes only in edit mode. Sealing makes the styles read-only before they are
    /// assigned.
    /// </summary>
    public class CGLDataGridCheckBoxColumn : DataGridCheckBoxColumn
    {
        public CGLDataGridCheckBoxColumn()
        {
            Style s1 = (Style)Application.Current.TryFindResource(typeof(System.Windows.Controls.CheckBox));
            Style s2_1 = new Style(typeof(System.Windows.Controls.CheckBox), s1);
            s2_1.Setters.Add(new Setter(UIElement.IsHitTestVisibleProperty, false));
            s2_1.Setters.Add(new Setter(UIElement.FocusableProperty, false));
            s2_1.Setters.Add(new Setter(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Top));
            s2_1.Seal();
            ElementStyle = s2_1;
            Style s2_2 = new Style(typeof(System.Windows.Controls.CheckBox), s1);
            s2_2.Setters.Add(new Setter(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Top));
            s2_2.Seal();
            EditingElementStyle = s2_2;
        }
    }

    public class CGLDatePicker : DatePicker
    {
        /// <summary>
        /// The Data binding is built in OnLoaded, not here. The select-all handlers are registered
        /// with handledEventsToo set, so they run even after the inner parts handle the event.
        /// CGHelper.IsAutoSelect is read once here for these handlers, but
        /// SelectivelyIgnoreMouseButton reads it again on every press.
        /// </summary>
        public CGLDatePicker()
        {   
            Loaded += OnLoaded;

            if (CGHelper.IsAutoSelect())
            {
                AddHandler(UIElement.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus), true);
                AddHandler(Control.MouseDoubleClickEvent, new MouseButtonEventHandler(OnMouseDoubleClick), true);
            }

            AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
        }
        /// <summary>
        /// Makes WPF look up the default style under this type, so the Today-button and text-box
        /// part names used below depend on the template that style supplies.
        /// </summary>
        static CGLDatePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLDatePicker),
                                                        new FrameworkPropertyMetadata(typeof(CGLDatePicker)));
        }

        #region Properties
        /// <summary>
        /// Binding from Text to this control's own Data property; it is replaced each time OnLoaded
        /// runs.
        /// </summary>
        private Binding m_DataTextBinding;

        public static readonly DependencyProperty DataProperty =
                    DependencyProperty.Register("Data", typeof(String), typeof(CGLDatePicker));
        /// <summary>
        /// The getter first pushes any pending Text through the converter and validation rule into
        /// Data, so reading Data returns what is currently typed and can raise a validation error
        /// as a side effect.
        /// </summary>
        public String Data
        {
            get
            {
                BindingExpression be = GetBindingExpression(DatePicker.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
                return (String)GetValue(DataProperty);
            }
            set
            {
                SetValue(DataProperty, value);
            }
        }

        public static readonly DependencyProperty LabelTextProperty =
                    DependencyProperty.Register("LabelText", typeof(String), typeof(CGLDatePicker));
        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        public static readonly DependencyProperty IsMandatoryProperty =
                    DependencyProperty.Register("IsMandatory", typeof(Boolean), typeof(CGLDatePicker));
        public bool IsMandatory
        {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }
        public static readonly DependencyProperty IsBirthdayProperty =
                    DependencyProperty.Register("IsBirthday", typeof(Boolean), typeof(CGLDatePicker));
        /// <summary>
        /// Chooses the birthday text class over the normal date class. OnLoaded reads it only when
        /// building the binding, while OnDateValidationError reads it on every failure.
        /// </summary>
        public bool IsBirthday
        {
            get { return (bool)GetValue(IsBirthdayProperty); }
            set { SetValue(IsBirthdayProperty, value); }
        }
        #endregion

        /// <summary>
        /// Loaded can fire more than once, and each time a fresh binding replaces the previous one.
        /// Data flows to Text through Convert, and typed Text goes through MyDateValidation and
        /// then ConvertBack into Data. NotifyOnValidationError raises Validation.Error events for
        /// the error template chosen below.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CGTextClass TextClass = IsBirthday ? CGTextClass.BirthdayDDMMYYYY : CGTextClass.DateDDMMYYYY;

            m_DataTextBinding = new Binding();
            m_DataTextBinding.Source = this;
            m_DataTextBinding.Path = new PropertyPath("Data");
            m_DataTextBinding.Mode = BindingMode.TwoWay;
            m_DataTextBinding.ValidationRules.Add(new MyDateValidation(TextClass));
            m_DataTextBinding.NotifyOnValidationError = true;
            // need for empty Text when column has been cleared and empty Data setzen
            m_DataTextBinding.Converter = new CGTextClassConverter();
            m_DataTextBinding.ConverterParameter = TextClass;
            SetBinding(DatePicker.TextProperty, m_DataTextBinding);
            // Validation template depends on left label text
            ControlTemplate ct = (ControlTemplate)TryFindResource(String.IsNullOrEmpty(LabelText) 
                                                                    ? "DatePickerValidationTemplate"
                                                                    : "DatePickerValidationTemplate2");
            if (ct != null)
            {
                Validation.SetErrorTemplate(this, ct);
            }
        }

        /// <summary>
        /// A null or empty string clears the lower limit. Unparsable text is traced and the
        /// previous limit stays in effect.
        /// </summary>
        public void SetDisplayDateStart(String displaydatestart)
        {
            if (String.IsNullOrEmpty(displaydatestart))
            {
                DisplayDateStart = null;
                return;
            }
            try
            {
                DisplayDateStart = CGHelper.StringToDateTime(displaydatestart);
            }
            catch (Exception ex)
            {
                CGHelper.CGWPFTrace("CGLDatePicker.SetDisplayDateStart", ex);
            }
        }

        /// <summary>
        /// A null or empty string clears the upper limit. Unparsable text is traced and the
        /// previous limit stays in effect.
        /// </summary>
        public void SetDisplayDateEnd(String displaydateend)
        {
            if (String.IsNullOrEmpty(displaydateend))
            {
                DisplayDateEnd = null;
                return;
            }
            try
            {
                DisplayDateEnd = CGHelper.StringToDateTime(displaydateend);
            }
            catch (Exception ex)
            {
                CGHelper.CGWPFTrace("CGLDatePicker.SetDisplayDateEnd", ex);
            }
        }

        /// <summary>
        /// Acts only once the template has created its text box part; otherwise it does nothing.
        /// </summary>
        public void SelectAll()
        {
            TextBox tb = Template.FindName("PART_TextBox", this) as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// When auto-select is on, the first click into an unfocused text box only focuses it and
        /// swallows the press, so placing the caret does not undo the select-all that
        /// OnGotKeyboardFocus performs. Clicks on the Today button set SelectedDate directly.
        /// </summary>
        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            if (CGHelper.IsAutoSelect())
            {
                var textBox = CGHelper.FindAncestorOrSelf<TextBox>(e.OriginalSource as UIElement);
                if (textBox != null)
                {
                    if (!textBox.IsKeyboardFocusWithin)
                    {
                        textBox.Focus();
                        e.Handled = true;
                        return;
                    }
                }
            }
            var button = CGHelper.FindAncestorOrSelf<Button>(e.OriginalSource as UIElement);
            if (button != null)
            {
                if (button.Name.Equals("PART_TodayButton"))
                {
                    // Microsoft bug
                    DatePicker dp = sender as DatePicker;
                    dp.SelectedDate = DateTime.Today;
                }
            }
        }

        /// <summary>
        /// Selects all text when keyboard focus enters the inner text box.
        /// </summary>
        private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SelectAllText(sender, e);
        }

        /// <summary>
        /// Selects all text on a double click in the inner text box.
        /// </summary>
        private static void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectAllText(sender, e);
        }

        /// <summary>
        /// Acts only when the event originated on a text box itself; focus or clicks on other parts
        /// are ignored.
        /// </summary>
        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Called when the DatePicker cannot parse the typed text. If CGData.ConvertBack still
        /// yields a data string, Text is cleared and then set to the formatted form, so the second
        /// assignment counts as a change even when the string is unchanged. Data is then set
        /// directly. An empty result falls back to the base error handling.
        /// </summary>
        protected override void OnDateValidationError(DatePickerDateValidationErrorEventArgs e)
        {
            CGTextClass TextClass = IsBirthday ? CGTextClass.BirthdayDDMMYYYY : CGTextClass.DateDDMMYYYY;
            string str = CGData.ConvertBack(TextClass, e.Text);
            if (!string.IsNullOrEmpty(str))
            {
                // Try again with correct conversion (typed in 1220.11 or 12201.11 or 1220111 or 1220114)
                SetCurrentValue(DatePicker.TextProperty, null);
                string str2 = CGData.Convert(TextClass, str);
                SetCurrentValue(DatePicker.TextProperty, str2);
                Data = str;
            }
            else
            {
                // Works only if no Data or Text binding
                base.OnDateValidationError(e);
            }
        }

        /// <summary>
        /// Hides the Today button when today lies outside the allowed range. For example, with
        /// DisplayDateEnd set to yesterday, today &gt; DisplayDateEnd holds, so the button is
        /// collapsed. A null limit never hides it.
        /// </summary>
        protected override void OnCalendarOpened(RoutedEventArgs e)
        {
            base.OnCalendarOpened(e);

            // cannot work in OnTemplateChanged (textbox not found)
            Popup p = Template.FindName("PART_Popup", this) as Popup;
            if (p != null)
            {
                if (p.Child is System.Windows.Controls.Calendar)
                {
                    // hide not usable Today button
                    DateTime today = DateTime.Today;
                    if (DisplayDateStart != null && today < DisplayDateStart
                     || DisplayDateEnd != null && today > DisplayDateEnd)
                    {
                        Button b = CGHelper.FindChild<Button>(p.Child, "PART_TodayButton");
                        if (b != null)
                        {
                            b.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverts the last edit in the template's text box only if it has something to undo;
        /// without the part it does nothing.
        /// </summary>
        public void Undo()
        {
            DatePickerTextBox tb = Template.FindName("PART_TextBox", this) as DatePickerTextBox;
            if (tb != null)
            {
                if (tb.CanUndo)
                {
                    tb.Undo();
                }
            }
        }
    }
}
