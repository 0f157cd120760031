/*
 * A WPF combo box whose Text is bound to a string Data property through a CGData object, with
 * binding, text-class switching, source update and popup-button setup all handed to static helpers
 * on CGLTextBox. The constructor creates CGData from the current TextClass and binds Text to Data
 * through it, and each later TextClass change passes that same CGData to
 * CGLTextBox.ChangeTextClass. Rows can be coloured from one of their columns, and the selection of
 * an editable box is read and written through the template's PART_EditableTextBox, giving 0 or
 * doing nothing when that part is absent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace allebex
{
    /// <summary>
    /// Labelled combo box: Text shows Data, the stored form, through the rules of TextClass; the
    /// selection of an editable box is reached through its template text box.
    /// </summary>
    public class CGLComboBox : ComboBox
    {
        /// <summary>
        /// Created once per instance and shared by the constructor's binding and
        /// OnTextClassChanged, so both act on the same object.
        /// </summary>
        private CGData m_CGData;

        static CGLComboBox()
        {
            // Makes the control look up a default style keyed by its own type rather than
            // ComboBox's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLComboBox), new FrameworkPropertyMetadata(typeof(CGLComboBox)));
        }

        public CGLComboBox()
        {
            // TextClass is read before markup or setters have run, so later values reach m_CGData
            // only through OnTextClassChanged.
            m_CGData = new CGData(TextClass);
            CGLTextBox.BindData(this, TextProperty, DataProperty, m_CGData);
        }

        #region Properties

        public static readonly DependencyProperty TextClassProperty = CGData.TextClassProperty.AddOwner(typeof(CGLComboBox), new PropertyMetadata(OnTextClassChanged));
        /// <summary>
        /// Two-way by default, so edits reach the bound source without Mode=TwoWay in the binding.
        /// </summary>
        public static readonly DependencyProperty DataProperty = CGData.DataProperty.AddOwner(typeof(CGLComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLComboBox));
        public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLComboBox));
        public static readonly DependencyProperty MaxLengthProperty = TextBox.MaxLengthProperty.AddOwner(typeof(CGLComboBox));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(CGLComboBox));

        public CGTextClass TextClass { get { return (CGTextClass)GetValue(TextClassProperty); } set { SetValue(TextClassProperty, value); } }
        public string Data { get { return (string)GetValue(DataProperty); } set { SetValue(DataProperty, value); } }
        public string LabelText { get { return (string)GetValue(LabelTextProperty); } set { SetValue(LabelTextProperty, value); } }
        public bool IsMandatory { get { return (bool)GetValue(IsMandatoryProperty); } set { SetValue(IsMandatoryProperty, value); } }
        public int MaxLength { get { return (int)GetValue(MaxLengthProperty); } set { SetValue(MaxLengthProperty, value); } }
        public string Watermark { get { return (string)GetValue(WatermarkProperty); } set { SetValue(WatermarkProperty, value); } }

        private static void OnTextClassChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CGLTextBox.ChangeTextClass((CGLComboBox)d, TextProperty, ((CGLComboBox)d).m_CGData, (CGTextClass)e.NewValue);
        }

        #endregion

        public void UpdateSource()
        {
            CGLTextBox.UpdateSource(this, TextProperty, DataProperty);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Passes this control's logical-child methods so the helper attaches or detaches the
            // button in this control's logical tree.
            CGLTextBox.InitPopupButton(this, AddLogicalChild, RemoveLogicalChild);
        }

        public void Clear()
        {
            // Only clears directly added items; WPF throws when ItemsSource is in use.
            Items.Clear();
        }

        /// <summary>
        /// Items are rows whose members are named by column number: the item text is column
        /// textcol, its colour (a CGColor) column foregroundcol.
        /// </summary>
        public void BindForegroundColumn(int textcol, int foregroundcol)
        {
            // Column numbers become property paths: textcol 2 gives path "2", so text search reads
            // member "2" of each row.
            TextSearch.SetTextPath(this, Convert.ToString(textcol));
            // Based on the resource ComboBoxItem style so its setters are kept; if none is found,
            // BasedOn is null.
            Style s = new Style(typeof(ComboBoxItem), TryFindResource(typeof(ComboBoxItem)) as Style);
            Binding b = new Binding(Convert.ToString(foregroundcol));
            b.Converter = new CGColorConverter();
            s.Setters.Add(new Setter(ForegroundProperty, b));
            // Replaces any ItemContainerStyle set earlier.
            ItemContainerStyle = s;
        }

        #region Selection of the editable text

        private TextBox GetEditableTextBox()
        {
            // Builds the template now so the part can be found even before the control is loaded.
            ApplyTemplate();
            return Template == null ? null : Template.FindName("PART_EditableTextBox", this) as TextBox;
        }

        public int GetSelectionStart()
        {
            TextBox tb = GetEditableTextBox();
            return tb == null ? 0 : tb.SelectionStart;
        }

        public int GetSelectionLength()
        {
            TextBox tb = GetEditableTextBox();
            return tb == null ? 0 : tb.SelectionLength;
        }

        public void SetSelectionStart(int value)
        {
            TextBox tb = GetEditableTextBox();
            if (tb != null)
            {
                // TextBox throws on a negative start.
                tb.SelectionStart = value;
            }
        }

        public void SetSelectionLength(int value)
        {
            TextBox tb = GetEditableTextBox();
            if (tb != null)
            {
                tb.SelectionLength = value;
            }
        }

        public void SetSelectedText(string text)
        {
            TextBox tb = GetEditableTextBox();
            if (tb != null)
            {
                // Replaces the current selection, or inserts at the caret when nothing is
                // selected.
                tb.SelectedText = text;
            }
        }

        #endregion
    }
}
