/*
 * Runs an on-screen calculator that reads and writes the text of a target TextBox, or of an
 * editable ComboBox's inner text box, and computes with that text according to the field's
 * CGTextClass. Button handlers and a window-level PreviewKeyDown handler both lead into Insert for
 * digits and into Calculate for operators. Calculate combines the running operand m_Operand with
 * the box text through DoCalculate, which picks integer, unsigned, decimal or Betrag arithmetic by
 * text class and yields a result string or "ERROR". Across calls the code shares the pending
 * operator, the running operand, the memory string and the m_Calculated flag, which makes the next
 * digit start a fresh number. OnChangeTarget sets m_TextBox and m_TextClass before any
 * calculation; it runs when Target changes and again on Loaded. OK and Cancel both raise the
 * bubbling Click event, and Cancel first restores the text that was saved when the target was
 * bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace allebex
{
    /// <summary>
    /// Interaktionslogik für CGCalculator.xaml
    /// </summary>
    public partial class CGCalculator : UserControl
    {
        /// <summary>
        /// Changing Target calls OnChangeTarget, which rebinds m_TextBox and reads the text class
        /// and the saved text again.
        /// </summary>
        public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(UIElement), typeof(CGCalculator), new PropertyMetadata(OnChangeTarget));
        /// <summary>
        /// Read only in OnLoaded, so it must be set before the control loads; changing it later
        /// does not hide or show the OK and Cancel buttons.
        /// </summary>
        public static readonly DependencyProperty NoOKCancelProperty = DependencyProperty.Register("NoOKCancel", typeof(bool), typeof(CGCalculator));

        /// <summary>
        /// OK and Cancel raise the same event, and it bubbles, so ancestors can react to either one
        /// with a single handler.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CGCalculator));

        TextBox         m_TextBox;
        /// <summary>
        /// Stays Double unless the target is a CGLTextBox; a target of any other type keeps
        /// whatever class an earlier target set.
        /// </summary>
        CGTextClass     m_TextClass = CGTextClass.Double;
        /// <summary>
        /// Captured each time OnChangeTarget finds a box.
        /// </summary>
        string          m_OldText;
        
        /// <summary>
        /// Running result kept as text; empty text is parsed as 0 by the integer and decimal
        /// Calculate methods.
        /// </summary>
        string          m_Operand  = "";
        /// <summary>
        /// Operator still waiting for its second operand; the next non-percent Calculate applies it
        /// and then replaces it with that call's operator.
        /// </summary>
        Operator        m_Operator = Operator.None;
        /// <summary>
        /// Kept as text in the current class's format; Clr leaves it untouched.
        /// </summary>
        string          m_Memory   = "0";
        /// <summary>
        /// Set after an operator or equals, so the next digit or edit key first empties the box
        /// instead of appending to the shown result.
        /// </summary>
        bool            m_Calculated;
        /// <summary>
        /// Kept so that OnUnloaded removes the handler from the same window it was added to.
        /// </summary>
        Window          m_Window;
        
        enum Operator { None, Add, Sub, Mul, Div, Percent }

        /// <summary>
        /// Lets XAML set Target by giving an element name.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.Windows.Markup.NameReferenceConverter))]
        public UIElement Target 
        {
            get
            {
                return (UIElement)GetValue(TargetProperty);
            }
            set
            {
                SetValue(TargetProperty, value);
            }
        }

        public bool NoOKCancel
        {
            get
            {
                return (bool)GetValue(NoOKCancelProperty);
            }
            set
            {
                SetValue(NoOKCancelProperty, value);
            }
        }

        public new event RoutedEventHandler Click
        {
            add
            {
                AddHandler(ClickEvent, value);
            }
            remove
            {
                RemoveHandler(ClickEvent, value);
            }
        }

        public CGCalculator()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }
	
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            if(NoOKCancel)
            {
                OK.Visibility = Visibility.Collapsed;
                Cancel.Visibility = Visibility.Collapsed;
            }
            // When CGData.IsSchweiz() is true the label shows "." to match what OnClickKomma
            // inserts.
            if (CGData.IsSchweiz())
            {
                Komma.Content = ".";
            }
            // Runs again on each load, so m_OldText holds the text as it was when the calculator
            // appeared.
            OnChangeTarget();
            // Registered on the window with handledEventsToo, so keys reach the calculator even
            // when the focused field already handled them. Unloaded removes it again, so a closed
            // calculator no longer edits its field.
            m_Window = Window.GetWindow(this);
            m_Window.AddHandler(PreviewKeyDownEvent, new KeyEventHandler(this.CGCalculator_KeyDown), true);
        }

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate instance still removes the one added in OnLoaded, because delegates
            // compare equal by target and method.
            m_Window.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(this.CGCalculator_KeyDown));
        }

        static private void OnChangeTarget(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((d as CGCalculator)).OnChangeTarget();
        }

        public void OnChangeTarget()
        {
            m_TextBox = Target as TextBox;
            if (m_TextBox == null)
            {
                ComboBox cb = Target as ComboBox;
                if (cb != null)
                {
                    // An editable ComboBox keeps its text in the template part
                    // PART_EditableTextBox; if FindName finds no TextBox there, m_TextBox stays
                    // null and the handlers leave the text alone.
                    m_TextBox = cb.Template.FindName("PART_EditableTextBox", cb) as TextBox;
                }
            }
            if (m_TextBox != null)
            {
                m_OldText = m_TextBox.Text;
                CGLTextBox cgTextBox = m_TextBox as CGLTextBox;
                if (cgTextBox != null)
                {
                    m_TextClass = cgTextBox.TextClass;
                }
            }
            // Integer classes get neither a decimal separator nor a percent button, because
            // CalculateInt and CalculateUInt have no Percent case.
            if (CGData.IsInteger(m_TextClass))
            {
                Komma.IsEnabled = false;
                Percent.IsEnabled = false;
            }
            // Fixed-point fields are reformatted at once, so 3.5 in a Fix2 field shows as "3.50"
            // before any calculation. Text that is no number stays as it is.
            if(m_TextClass == CGTextClass.Fix2 || m_TextClass == CGTextClass.Fix4 || m_TextClass == CGTextClass.VzFix2 || m_TextClass == CGTextClass.VzFix4)
            {
                double value;
                if(m_TextBox != null && double.TryParse(m_TextBox.Text, out value))
                {
                    m_TextBox.Text = ToString(value);
                }                
            }
        }

        // Buttons
        void OnClick0(object sender, RoutedEventArgs e) { Insert("0"); }
        void OnClick1(object sender, RoutedEventArgs e) { Insert("1"); }
        void OnClick2(object sender, RoutedEventArgs e) { Insert("2"); }
        void OnClick3(object sender, RoutedEventArgs e) { Insert("3"); }
        void OnClick4(object sender, RoutedEventArgs e) { Insert("4"); }
        void OnClick5(object sender, RoutedEventArgs e) { Insert("5"); }
        void OnClick6(object sender, RoutedEventArgs e) { Insert("6"); }
        void OnClick7(object sender, RoutedEventArgs e) { Insert("7"); }
        void OnClick8(object sender, RoutedEventArgs e) { Insert("8"); }
        void OnClick9(object sender, RoutedEventArgs e) { Insert("9"); }
        /// <summary>
        /// Inserts the same separator that OnLoaded put on the Komma label.
        /// </summary>
        void OnClickKomma(object sender, RoutedEventArgs e) 
        { 
            Insert(CGData.IsSchweiz() ? "." : ",");
        }
        /// <summary>
        /// Each operator button first settles the pending operation and then becomes the pending
        /// one itself; see Calculate.
        /// </summary>
        void OnClickAdd(object sender, RoutedEventArgs e) { Calculate(Operator.Add);     }
        void OnClickSub(object sender, RoutedEventArgs e) { Calculate(Operator.Sub);     }
        void OnClickMul(object sender, RoutedEventArgs e) { Calculate(Operator.Mul);     }
        void OnClickDiv(object sender, RoutedEventArgs e) { Calculate(Operator.Div);     }
        /// <summary>
        /// Equals settles the pending operation and leaves None pending, so an operator pressed
        /// next starts from the shown result.
        /// </summary>
        void OnClickCalc(object sender, RoutedEventArgs e) { Calculate(Operator.None);    }
        void OnClickPercent(object sender, RoutedEventArgs e) { Calculate(Operator.Percent); }

        void OnClickClr(object sender, RoutedEventArgs e) 
        {
            if(m_TextBox != null)
            {
                m_TextBox.Text = "";
            }
            // Resets only the pending calculation; m_Memory survives.
            m_Operand = "";
            m_Operator = Operator.None;
            m_Calculated = false;
        }

        void OnClickDel(object sender, RoutedEventArgs e)
        {
            if (m_TextBox != null)
            {
                // Selects one character starting at the selection start, which is the character
                // after the caret, and removes it.
                m_TextBox.SelectionLength = 1;
                m_TextBox.SelectedText = "";		
            }
        }
        void OnClickBack(object sender, RoutedEventArgs e) 
        {
            if (m_TextBox != null && m_TextBox.SelectionStart > 0)
            {
                // Moves the start one place left and removes that single character, so with a
                // range selected from 3 to 5 only the character at index 2 is deleted.
                m_TextBox.SelectionStart -= 1;
                m_TextBox.SelectionLength = 1;
                m_TextBox.SelectedText = "";
            }
        }
        void OnClickLeft(object sender, RoutedEventArgs e) 
        {
            if (m_TextBox != null && m_TextBox.CaretIndex > 0)
            {
                m_TextBox.CaretIndex -= 1;
            }	
        }
        void OnClickRight(object sender, RoutedEventArgs e) 
	    {
            // Both bounds keep the caret within 0 to Text.Length.
            if (m_TextBox != null && m_TextBox.CaretIndex < m_TextBox.Text.Length)
            {
                m_TextBox.CaretIndex += 1;
            }
        }
        void OnClickMC(object sender, RoutedEventArgs e) { m_Memory = "0"; }
        void OnClickMR(object sender, RoutedEventArgs e) 
        { 
            if (m_TextBox != null)
            {
                m_TextBox.Text = m_Memory;
            }
        }
        /// <summary>
        /// M+ and M- combine the memory with the box text under the current text class and leave
        /// the box unchanged; under Int, memory "0" and box "12" give memory "12".
        /// </summary>
        void OnClickMAdd(object sender, RoutedEventArgs e) { DoCalculate(ref m_Memory, Operator.Add); }
        void OnClickMSub(object sender, RoutedEventArgs e) { DoCalculate(ref m_Memory, Operator.Sub); }
        void OnClickOK(object sender, RoutedEventArgs e)
        {
            // Leaves the edited text in the target and only signals listeners.
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }
        void OnClickCancel(object sender, RoutedEventArgs e)
        {
            if (m_TextBox != null)
            {
                // Restored before the event is raised, so listeners already see the original
                // value.
                m_TextBox.Text = m_OldText;
            }
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }

        /// <summary>
        /// Runs for every key that passes through the window. For an editable box, digits,
        /// separators, Back and Delete only clear a just-shown result through PreInsert, and the
        /// box then applies the key itself. For a read-only box the calculator performs the edit
        /// through the button methods. Operator keys act in both cases, and the event is never
        /// marked handled.
        /// </summary>
        private void CGCalculator_KeyDown(object sender, KeyEventArgs e)
        {
            // A null box counts as not read-only, and PreInsert then does nothing.
            bool ro = m_TextBox != null && m_TextBox.IsReadOnly;
            switch (e.Key)
            {
                // Shift with D0, D5, D7 and OemPlus calls equals, percent, divide and multiply;
                // the same keys without Shift act as the digit or as add.
                case Key.D0: if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) { OnClickCalc(sender, e); } else if (ro) { OnClick0(sender, e); } else { PreInsert(); } break;
                case Key.NumPad0:                  if (ro) { OnClick0(sender, e); } else { PreInsert(); } break;
                case Key.D1: case Key.NumPad1:     if (ro) { OnClick1(sender, e); } else { PreInsert(); } break;
                case Key.D2: case Key.NumPad2:     if (ro) { OnClick2(sender, e); } else { PreInsert(); } break;
                case Key.D3: case Key.NumPad3:     if (ro) { OnClick3(sender, e); } else { PreInsert(); } break;
                case Key.D4: case Key.NumPad4:     if (ro) { OnClick4(sender, e); } else { PreInsert(); } break;
                case Key.D5: if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) { OnClickPercent(sender, e); } else if (ro) { OnClick5(sender, e); } else { PreInsert(); } break;
                case Key.NumPad5:                  if (ro) { OnClick5(sender, e); } else { PreInsert(); } break;
                case Key.D6: case Key.NumPad6:     if (ro) { OnClick6(sender, e); } else { PreInsert(); } break;
                case Key.D7: if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) { OnClickDiv(sender, e); } else if (ro) { OnClick7(sender, e); } else { PreInsert(); } break;
                case Key.NumPad7:                  if (ro) { OnClick7(sender, e); } else { PreInsert(); } break;
                case Key.D8: case Key.NumPad8:     if (ro) { OnClick8(sender, e); } else { PreInsert(); } break;
                case Key.D9: case Key.NumPad9:     if (ro) { OnClick9(sender, e); } else { PreInsert(); } break;
                // In a read-only box all three separator keys insert the separator that
                // OnClickKomma chooses, not the key's own character.
                case Key.Decimal: case Key.OemComma: case Key.OemPeriod: if (ro) { OnClickKomma(sender, e); } else { PreInsert(); } break;
                case Key.Add:                      OnClickAdd(sender, e); break;
                case Key.OemPlus:                  if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) { OnClickMul(sender, e); } else { OnClickAdd(sender, e); } break;
                case Key.Subtract: case Key.OemMinus:  OnClickSub(sender, e); break;
                case Key.Multiply:                 OnClickMul(sender, e); break;
                case Key.Divide:                   OnClickDiv(sender, e); break;
                // Return acts as the equals button.
                case Key.Return:                   OnClickCalc(sender, e); break;
                case Key.Back:                     if (ro) { OnClickBack(sender, e); } else { PreInsert(); } break;
                case Key.Delete:                   if (ro) { OnClickDel(sender, e); } else { PreInsert(); } break;
            }
        }
        
        /// <summary>
        /// Called before every edit. After a result has been shown it empties the box so the input
        /// starts a new number, and it clears the flag so this happens only once.
        /// </summary>
        void PreInsert()
        {
            if (m_Calculated && m_TextBox != null)
            {
                m_TextBox.Text = "";
                m_Calculated = false;
            }
        }
        void Insert(string s)
        {
            if (m_TextBox != null)
            {
                PreInsert();
                // Replaces any selection with the new text; with no selection the text goes in at
                // the caret.
                m_TextBox.SelectedText = s;
                // The caret ends up after the inserted text with nothing selected: inserting "5"
                // at caret 2 of "12" gives "125" with the caret at 3.
                m_TextBox.CaretIndex += m_TextBox.SelectedText.Length;
                m_TextBox.SelectionLength = 0;
                // Focus goes back to the box so that keys typed after a button press edit it.
                m_TextBox.Focus();
            }
        }

    	/// <summary>
    	/// Percent works on a copy of m_Operand and only shows its result, so the pending operator
    	/// and operand stay as they were: 200, then +, then 15 and % shows 30 in the class format,
    	/// and = then gives 230. Any other operator settles the pending operation into m_Operand,
    	/// shows it, makes itself pending and sets m_Calculated. Trace under Int: box "5" and +
    	/// give m_Operand "5" with Add pending; typing 3 clears the box first, and = then shows "8"
    	/// with None pending.
    	/// </summary>
    	void Calculate(Operator op)
	    {	
		    if(op == Operator.Percent)
            {
                string operand = m_Operand;
		        DoCalculate(ref operand, op);
                if (m_TextBox != null)
                {
                    m_TextBox.Text = operand;
                }
            }
            else
            {
                DoCalculate(ref m_Operand, m_Operator);
                if (m_TextBox != null)
                {
                    m_TextBox.Text = m_Operand;
                }
                m_Operator = op;
                m_Calculated = true;
            }
	    }

        /// <summary>
        /// The box text is the second operand. With None it becomes the new operand verbatim and
        /// unparsed. Otherwise the text class picks the arithmetic, and the result, which may be
        /// "ERROR", replaces the operand. A class with no case here leaves the operand unchanged.
        /// </summary>
        void DoCalculate(ref string operand, Operator op)
        {
            string operation = "";
            if (m_TextBox != null)
            {
                operation = m_TextBox.Text;
            }
            if (op == Operator.None)
            {
                operand = operation;
            }
            else
            {
                switch (m_TextClass)
                {
                    case CGTextClass.Int:     operand = CalculateInt(operand, operation, op); break;
                    case CGTextClass.UInt:
                    case CGTextClass.Card1: case CGTextClass.Card2: case CGTextClass.Card3: case CGTextClass.Card4:
                    case CGTextClass.Card5: case CGTextClass.Card6: case CGTextClass.Card9:   operand = CalculateUInt(operand, operation, op); break;
                    // These signed decimal classes may go below zero; the group that follows goes
                    // through CalculateUDouble, which turns a negative difference into "ERROR".
                    case CGTextClass.Double:   case CGTextClass.VzFix2: case CGTextClass.VzFix4: case CGTextClass.VzAnz3:     operand = CalculateDouble(operand, operation, op); break;
                    case CGTextClass.Fix1:     case CGTextClass.Fix2: case CGTextClass.Fix4: case CGTextClass.Prozent: 
                    case CGTextClass.GebPkt:   case CGTextClass.Faktor: case CGTextClass.Anz3: case CGTextClass.Anz4: case CGTextClass.Anz6:  
                    case CGTextClass.MahnZins: operand = CalculateUDouble(operand, operation, op); break;
                    // Betrag classes carry a marker character next to the value; of these, only
                    // Vz7Betrag goes to the signed CalculateBetrag.
                    case CGTextClass.P4Betrag: case CGTextClass.P6Betrag: case CGTextClass.P7Betrag: case CGTextClass.P10Betrag:
                    case CGTextClass.Pw:       case CGTextClass.Umrechnung: operand = CalculateUBetrag(operand, operation, op); break;
                    case CGTextClass.Vz7Betrag: operand = CalculateBetrag(operand, operation, op); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Empty text counts as 0. Text that Convert cannot parse or fit makes it throw; the
        /// exception is traced and the result is "ERROR". Division by zero and any operator without
        /// a case, Percent among them, also end in "ERROR". Division truncates, so "7" and "2" give
        /// "3".
        /// </summary>
        string CalculateInt(string op1, string op2, Operator op)
        {
            try
            {
                long operand1 = String.IsNullOrEmpty(op1) ? 0 : Convert.ToInt64(op1);
                long operand2 = String.IsNullOrEmpty(op2) ? 0 : Convert.ToInt64(op2);
                switch (op)
                {
                    case Operator.Add: return (operand1 + operand2).ToString();
                    case Operator.Sub: return (operand1 - operand2).ToString();
                    case Operator.Mul: return (operand1 * operand2).ToString();
                    case Operator.Div: if (operand2 != 0) { return (operand1 / operand2).ToString(); } break;
                    default: break;
                }
            }
            catch (Exception e)
            {
                CGHelper.CGWPFTrace("CGCalculator.CalculateInt", e, op);
            }
            return "ERROR";
        }

        /// <summary>
        /// Follows the CalculateInt scheme in unsigned 64-bit; negative text such as "-1" makes
        /// Convert.ToUInt64 throw, so the result is "ERROR".
        /// </summary>
        string CalculateUInt(string op1, string op2, Operator op)
        {
            try
            {
                ulong operand1 = String.IsNullOrEmpty(op1) ? 0 : Convert.ToUInt64(op1);
                ulong operand2 = String.IsNullOrEmpty(op2) ? 0 : Convert.ToUInt64(op2);
                switch (op)
                {
                    case Operator.Add: return (operand1 + operand2).ToString();
                    case Operator.Sub: return (operand1 - operand2).ToString();
                    case Operator.Mul: return (operand1 * operand2).ToString();
                    case Operator.Div: if (operand2 != 0) { return (operand1 / operand2).ToString(); } break;
                    default: break;
                }
            }
            catch (Exception e)
            {
                CGHelper.CGWPFTrace("CGCalculator.CalculateUInt", e, op);
            }
            return "ERROR";
        }

        /// <summary>
        /// Rounds to the class's number of digits, with midpoints away from zero: 0.125 under Fix2
        /// gives 0.13, and 0.25 under Fix1 gives 0.3. Classes without a case, such as Double, come
        /// back unrounded.
        /// </summary>
        double Round(double x)
        {
            switch (m_TextClass)
            {
                case CGTextClass.Fix1: return Math.Round(x, 1, MidpointRounding.AwayFromZero);
                case CGTextClass.Fix2: case CGTextClass.VzFix2: case CGTextClass.Prozent: case CGTextClass.GebPkt: 
                case CGTextClass.Anz3: case CGTextClass.Anz4: case CGTextClass.Anz6: case CGTextClass.VzAnz3: 
                case CGTextClass.P4Betrag: case CGTextClass.P6Betrag: case CGTextClass.P7Betrag: case CGTextClass.P10Betrag:
                case CGTextClass.Vz7Betrag:
                    return Math.Round(x, 2, MidpointRounding.AwayFromZero);
                case CGTextClass.Fix4: case CGTextClass.VzFix4: case CGTextClass.Faktor: case CGTextClass.MahnZins: case CGTextClass.Pw: 
                    return Math.Round(x, 4, MidpointRounding.AwayFromZero);
                case CGTextClass.Umrechnung: return Math.Round(x, 6, MidpointRounding.AwayFromZero);
                default: return x;
            }

        }

        string ToString(double x)
        {
            double d = Round(x);
            string s = null;
            switch(m_TextClass)
            {
                case CGTextClass.Fix1:                     s = "F1"; break;
                case CGTextClass.Fix2: case CGTextClass.VzFix2:  s = "F2"; break;
                case CGTextClass.Fix4: case CGTextClass.VzFix4:  s = "F4"; break;
                default: s = CGData.ConvertFormat(m_TextClass); break;
            }
            return d.ToString(s);
        }
        
        /// <summary>
        /// Signed decimal arithmetic. Percent takes op2 percent of op1, so "200" and "15" give 30
        /// before formatting. A parse failure or division by zero gives "ERROR".
        /// </summary>
        string CalculateDouble(string op1, string op2, Operator op)
        {
            try
            {
                double operand1 = String.IsNullOrEmpty(op1) ? 0.0 : Convert.ToDouble(op1);
                double operand2 = String.IsNullOrEmpty(op2) ? 0.0 : Convert.ToDouble(op2);

                switch (op)
                {
                    case Operator.Add: return ToString(operand1 + operand2);
                    case Operator.Sub: return ToString(operand1 - operand2);
                    case Operator.Mul: return ToString(operand1 * operand2);
                    case Operator.Div: if (operand2 != 0) { return ToString(operand1 / operand2); } break;
                    case Operator.Percent: return ToString(operand1 * operand2 * 0.01);
                    default: break;
                }
            }
            catch (Exception e)
            {
                CGHelper.CGWPFTrace("CGCalculator.CalculateDouble", e, op);
            }
            return "ERROR";
        }

        /// <summary>
        /// Works like CalculateDouble, except that a difference below zero gives "ERROR": 2 − 5
        /// fails, while 5 − 5 gives 0.
        /// </summary>
        string CalculateUDouble(string op1, string op2, Operator op)
        {
            try
            {
                double operand1 = String.IsNullOrEmpty(op1) ? 0.0 : Convert.ToDouble(op1);
                double operand2 = String.IsNullOrEmpty(op2) ? 0.0 : Convert.ToDouble(op2);

                switch (op)
                {
                    case Operator.Add: return ToString(operand1 + operand2);
                    case Operator.Sub: { double d = operand1 - operand2; if (d >= 0.0) return ToString(d); } break;
                    case Operator.Mul: return ToString(operand1 * operand2);
                    case Operator.Div: if (operand2 != 0) { return ToString(operand1 / operand2); } break;
                    case Operator.Percent: return ToString(operand1 * operand2 * 0.01);
                    default: break;
                }
            }
            catch (Exception e)
            {
                CGHelper.CGWPFTrace("CGCalculator.CalculateUDouble", e, op);
            }
            return "ERROR";
        }

        /// <summary>
        /// CGData.DecodeBetrag splits each operand into a value and a marker character. When the
        /// markers differ, one operand is divided by 1.95583 and marked 'e': the second operand if
        /// the first is already 'e', otherwise the first. The result is rounded for the class and
        /// coded back with the first operand's marker. Example: 10 marked 'e' plus 19.5583 with
        /// another marker gives 20, coded with 'e'.
        /// </summary>
        string CalculateBetrag(string op1, string op2, Operator op)
        {
            try
            {
                double operand1 = 0.0;
                char M1 = ' ';
                CGData.DecodeBetrag(op1, m_TextClass, out operand1, out M1);
                double operand2 = 0.0;
                char M2 = ' ';
                CGData.DecodeBetrag(op2, m_TextClass, out operand2, out M2);

                if (M1 != M2)
                {
                    if (M1 == 'e')
                    {
                        operand2 /= 1.95583;
                        M2 = 'e';
                    }
                    else
                    {
                        operand1 /= 1.95583;
                        M1 = 'e';
                    }
                }
                switch (op)
                {
                    case Operator.Add: return CGData.CodeBetrag(Round(operand1 + operand2), M1, m_TextClass);
                    case Operator.Sub: return CGData.CodeBetrag(Round(operand1 - operand2), M1, m_TextClass);
                    case Operator.Mul: return CGData.CodeBetrag(Round(operand1 * operand2), M1, m_TextClass);
                    case Operator.Div: if (operand2 != 0) { return CGData.CodeBetrag(Round(operand1 / operand2), M1, m_TextClass); } break;
                    case Operator.Percent: return CGData.CodeBetrag(Round(operand1 * operand2 * 0.01), M1, m_TextClass);
                    default: break;
                }
            }
            catch (Exception e)
            {
                CGHelper.CGWPFTrace("CGCalculator.CalculateBetrag", e, op);
            }
            return "ERROR";
        }

        /// <summary>
        /// Aligns the markers as CalculateBetrag does, but for classes that must not go below zero,
        /// so a negative difference gives "ERROR". Rounding depends on the class: Pw rounds to 4
        /// places and Umrechnung to 6.
        /// </summary>
        string CalculateUBetrag(string op1, string op2, Operator op)
        {
            try
            {
                double operand1 = 0.0;
                char M1 = ' ';
                CGData.DecodeBetrag(op1, m_TextClass, out operand1, out M1);
                double operand2 = 0.0;
                char M2 = ' ';
                CGData.DecodeBetrag(op2, m_TextClass, out operand2, out M2);

                if (M1 != M2)
                {
                    if (M1 == 'e')
                    {
                        operand2 /= 1.95583;
                        M2 = 'e';
                    }
                    else
                    {
                        operand1 /= 1.95583;
                        M1 = 'e';
                    }
                }
                switch (op)
                {
                    case Operator.Add: return CGData.CodeBetrag(Round(operand1 + operand2), M1, m_TextClass);
                    case Operator.Sub: { double d = operand1 - operand2; if (d >= 0.0) return CGData.CodeBetrag(Round(d), M1, m_TextClass); } break;
                    case Operator.Mul: return CGData.CodeBetrag(Round(operand1 * operand2), M1, m_TextClass);
                    case Operator.Div: if (operand2 != 0) { return CGData.CodeBetrag(Round(operand1 / operand2), M1, m_TextClass); } break;
                    case Operator.Percent: return CGData.CodeBetrag(Round(operand1 * operand2 * 0.01), M1, m_TextClass);
                    default: break;
                }
            }
            catch (Exception e)
            {
                CGHelper.CGWPFTrace("CGCalculator.CalculateUBetrag", e, op);
            }
            return "ERROR";
        }    
    }
}
