/*
 * Tracks whether keyboard focus leaving the DatumGenehmigt date picker has moved into that
 * picker's own calendar. The constructor hooks the picker's LostKeyboardFocus to a handler. The
 * handler writes the picker's name into DTPickerIgnoreLostFocus when focus goes to the calendar,
 * and clears it when focus goes elsewhere.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Odbc;
using cgMeldung;
using static cgMeldung.Meldungen;

using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

using allebex;
using static allebex.cgstatlog;
using static allebex.Class1;


using sollelia.Z1Gutachter;
using static allebex.Global.GlobalHelferlein;

namespace sollelia.VelmeTor
{
    /// <summary>
    /// Interaktionslogik für diaPaMain_2.xaml
    /// </summary>
    public partial class diaPaMain_2 : CGWindow
    {
        public diaPaMain_2()
        {
            this.InitializeComponent();

            // This must come after InitializeComponent, because the DatumGenehmigt field is only
            // set once the XAML has been loaded.
            this.DatumGenehmigt.LostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(this.DatePicker_LostKeyboardFocus);
        }

        /// <summary>
        /// Only FrameworkElement focus targets change DTPickerIgnoreLostFocus. If the template or
        /// PART_TextBox can't be found, the previous value stays as it was.
        /// </summary>
        void DatePicker_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            //DatePicker can grab focus:
            //1. When user clicks on one of the DateTime Calendar.DayTitleTemplate elements
            //2. When user clicks on one of the Calendar.DayStyle elements

            //if focus move to calendar
            if (e.NewFocus is FrameworkElement)
            {
                var focusElement = e.NewFocus as FrameworkElement;
                var focusType = focusElement.GetType();
                // Calendar is matched by exact type, while day buttons are matched by type name
                // ignoring case.
                if ((focusType == typeof(System.Windows.Controls.Calendar))
                    | (StringComparer.CurrentCultureIgnoreCase.Compare(focusType.Name, "CalendarDayButton") == 0))
                {
                    DTPickerIgnoreLostFocus.Text = (sender as DatePicker).Name;
                    return;
                }
                else if (e.NewFocus is System.Windows.Controls.Primitives.DatePickerTextBox)
                // or the DatePicker TextBox we passed above
                {
                    var dateTimePicker = sender as DatePicker;
                    var template = dateTimePicker.Template;
                    if (template != null)
                    {
                        // Looking up PART_TextBox lets the focus target be compared by reference
                        // with this picker's own text box rather than with any DatePickerTextBox.
                        var partDateTextBox = (template.FindName("PART_TextBox", dateTimePicker) as System.Windows.Controls.Primitives.DatePickerTextBox);
                        if (partDateTextBox != null)
                        {
                            //PART_TextBox moves focus variable inside the datapicker to itself. There for 
                            //partDateTextBox.GetType().Name == "DatePickerTextBox"
                            if (e.NewFocus == partDateTextBox)
                            {
                                DTPickerIgnoreLostFocus.Text = string.Empty;
                                // Handled stops later handlers on the route that don't ask for
                                // handled events from reacting to this focus change.
                                e.Handled = true;
                                return;
                            }
                            else
                            {
                                DTPickerIgnoreLostFocus.Text = string.Empty;
                                return;
                            }
                        }
                    }
                }
                else
                    DTPickerIgnoreLostFocus.Text = string.Empty;
            }
        }


    }
}
