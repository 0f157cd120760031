using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace allebex
{
    /// <summary>
    /// Labelled text field: Text shows Data, the stored form, through the rules of TextClass.
    /// Number, date and tooth classes get a template button that opens the calculator, the
    /// calendar or the tooth chart on this field.
    /// </summary>
    public class CGLTextBox : TextBox
    {
        private CGData m_CGData;

        static CGLTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLTextBox), new FrameworkPropertyMetadata(typeof(CGLTextBox)));
        }

        public CGLTextBox()
        {
            InitCGData();
            DataObject.AddPastingHandler(this, OnPasting);
        }

        #region Properties

        public static readonly DependencyProperty TextClassProperty = CGData.TextClassProperty.AddOwner(typeof(CGLTextBox), new PropertyMetadata(OnTextClassChanged));
        public static readonly DependencyProperty DataProperty = CGData.DataProperty.AddOwner(typeof(CGLTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLTextBox));
        public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLTextBox));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(CGLTextBox));

        public CGTextClass TextClass { get { return (CGTextClass)GetValue(TextClassProperty); } set { SetValue(TextClassProperty, value); } }
        public string Data { get { return (string)GetValue(DataProperty); } set { SetValue(DataProperty, value); } }
        public string LabelText { get { return (string)GetValue(LabelTextProperty); } set { SetValue(LabelTextProperty, value); } }
        public bool IsMandatory { get { return (bool)GetValue(IsMandatoryProperty); } set { SetValue(IsMandatoryProperty, value); } }
        public string Watermark { get { return (string)GetValue(WatermarkProperty); } set { SetValue(WatermarkProperty, value); } }

        /// <summary>
        /// Limits of typed and pasted text: number of lines and characters per line (0 = none).
        /// </summary>
        public int MaxLineCount { get; set; }
        public int MaxLineLength { get; set; }

        /// <summary>
        /// Range of the calendar popup, yyyyMMdd; empty leaves that side open.
        /// </summary>
        public string DisplayDateStart { get; set; }
        public string DisplayDateEnd { get; set; }

        public static readonly RoutedEvent CGReturnEvent = EventManager.RegisterRoutedEvent("CGReturn", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CGLTextBox));
        public event RoutedEventHandler CGReturn { add { AddHandler(CGReturnEvent, value); } remove { RemoveHandler(CGReturnEvent, value); } }

        private static void OnTextClassChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChangeTextClass((CGLTextBox)d, TextProperty, ((CGLTextBox)d).m_CGData, (CGTextClass)e.NewValue);
        }

        /// <summary>
        /// The text is shown again by the new class.
        /// </summary>
        internal static void ChangeTextClass(Control c, DependencyProperty textproperty, CGData cgdata, CGTextClass tc)
        {
            cgdata.TextClass = tc;
            BindingExpression be = c.GetBindingExpression(textproperty);
            if (be != null)
            {
                be.UpdateTarget();
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// Binds Text to Data through the text class: converted both ways and validated when the
        /// text goes to Data (on losing focus, on Enter, or by UpdateSource).
        /// </summary>
        public void InitCGData()
        {
            m_CGData = new CGData(TextClass);
            BindData(this, TextProperty, DataProperty, m_CGData);
        }

        internal static void BindData(Control c, DependencyProperty textproperty, DependencyProperty dataproperty, CGData cgdata)
        {
            Binding b = new Binding();
            b.Source = c;
            b.Path = new PropertyPath(dataproperty);
            b.Mode = BindingMode.TwoWay;
            b.Converter = new CGDataConverter();
            b.ConverterParameter = cgdata;
            b.ValidationRules.Add(new CGDataValidation(cgdata));
            b.NotifyOnValidationError = true;
            c.SetBinding(textproperty, b);
        }

        /// <summary>
        /// Without a MaxLength of its own, the field takes the length of its text class.
        /// </summary>
        public void SetDefaultMinMaxValues()
        {
            if (MaxLength == 0)
            {
                MaxLength = CGData.MaxLength(TextClass);
            }
        }

        public void UpdateSource()
        {
            UpdateSource(this, TextProperty, DataProperty);
        }

        internal static void UpdateSource(Control c, DependencyProperty textproperty, DependencyProperty dataproperty)
        {
            foreach (DependencyProperty dp in new DependencyProperty[] { textproperty, dataproperty })
            {
                BindingExpression be = c.GetBindingExpression(dp);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }
        }

        #endregion

        #region Input

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Return)
            {
                if (!AcceptsReturn)
                {
                    // Data holds the typed text before the handlers of CGReturn read it.
                    UpdateSource();
                    RaiseEvent(new RoutedEventArgs(CGReturnEvent, this));
                }
                else if (!FitsLines("\n"))
                {
                    e.Handled = true;
                }
            }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!FitsLines(e.Text))
            {
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            string s = e.DataObject.GetData(DataFormats.UnicodeText) as string;
            if (s != null && !FitsLines(s))
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// True when the text that s gives in place of the selection keeps MaxLineCount and
        /// MaxLineLength.
        /// </summary>
        private bool FitsLines(string s)
        {
            if (MaxLineCount <= 0 && MaxLineLength <= 0)
            {
                return true;
            }
            string[] lines = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, s).Replace("\r\n", "\n").Split('\n', '\r');
            return (MaxLineCount <= 0 || lines.Length <= MaxLineCount) && (MaxLineLength <= 0 || lines.All(l => l.Length <= MaxLineLength));
        }

        #endregion

        #region Popups

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            InitPopupButton(this, AddLogicalChild, RemoveLogicalChild);
        }

        /// <summary>
        /// The template's PART_PopupButton of c (a CGLTextBox or CGLComboBox) shows for the classes
        /// of CGTextClassToCalculatorVisibilityConverter: tooth classes get the tooth chart, date
        /// classes the calendar, the number classes the calculator. While open, the popup is a
        /// logical child of c (only c may call its AddLogicalChild), so its content finds the
        /// window, where the calculator adds its key handler.
        /// </summary>
        internal static void InitPopupButton(Control c, Action<object> addlogicalchild, Action<object> removelogicalchild)
        {
            ToggleButton button = c.Template.FindName("PART_PopupButton", c) as ToggleButton;
            if (button == null)
            {
                return;
            }
            button.Checked += (sender, e) =>
            {
                CGLTextBox t = c as CGLTextBox;
                Popup popup;
                switch ((CGTextClass)c.GetValue(TextClassProperty))
                {
                    case CGTextClass.Tooth:
                    case CGTextClass.ToothMilk:
                        popup = new CGPopupTeeth(c);
                        break;
                    case CGTextClass.DateDDMMYYYY:
                    case CGTextClass.DateDDMMYY:
                    case CGTextClass.DateDDMM:
                    case CGTextClass.BirthdayDDMMYYYY:
                        // The calendar starts from Data, so the typed text goes there first.
                        UpdateSource(c, t != null ? TextProperty : ComboBox.TextProperty, DataProperty);
                        popup = new CGPopupCalendar(c, t?.DisplayDateStart, t?.DisplayDateEnd, t != null);
                        break;
                    default:
                        popup = new CGPopupCalculator(c);
                        break;
                }
                addlogicalchild(popup);
                popup.PlacementTarget = c;
                popup.StaysOpen = false;
                // While the popup is open the button takes no clicks, so the click that closes the
                // popup does not open it again.
                button.IsHitTestVisible = false;
                popup.Closed += (s, a) =>
                {
                    removelogicalchild(popup);
                    button.IsChecked = false;
                    button.IsHitTestVisible = true;
                };
                popup.IsOpen = true;
            };
        }

        #endregion
    }
}
