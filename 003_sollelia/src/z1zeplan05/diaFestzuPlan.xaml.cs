/*
 * Six date pickers share one lost-focus handler. It writes into DTPickerIgnoreLostFocus the name
 * of the picker whose focus moved into a calendar, and clears that text when focus moves somewhere
 * else.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Windows.Input;


namespace sollelia.z1zeplan05 {
    /// <summary>
    /// Interaktionslogik für diaFestzuPlan.xaml
    /// </summary>
    public partial class diaFestzuPlan : allebex.CGWindow 
    {

        public diaFestzuPlan()
        {
            InitializeComponent();

            // Because all six pickers use the same handler, the sender tells it which picker lost
            // focus.
            PLANDATUM.LostKeyboardFocus += DatePicker_LostKeyboardFocus;
            DRUCKDATUM.LostKeyboardFocus += DatePicker_LostKeyboardFocus;
            GENEHMDATUM.LostKeyboardFocus += DatePicker_LostKeyboardFocus;
            BESTATDATUM.LostKeyboardFocus += DatePicker_LostKeyboardFocus;
            GUTDATUM.LostKeyboardFocus += DatePicker_LostKeyboardFocus;
            DEAKTIVIERTDATUM.LostKeyboardFocus += DatePicker_LostKeyboardFocus;
        }

        private void DatePicker_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // If the new focus is null or not a FrameworkElement, nothing happens and
            // DTPickerIgnoreLostFocus keeps its last value.
            if (e.NewFocus is FrameworkElement element)
            {
                Type typeOfNewFocus = element.GetType();

                // CalendarDayButton is matched by type name, ignoring case, while Calendar is
                // matched by exact type.
                if (typeOfNewFocus == typeof(Calendar) || 
                    string.Compare(typeOfNewFocus.Name, "CalendarDayButton", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    DTPickerIgnoreLostFocus.Text = (sender as DatePicker).Name;
                    return;
                }
                else if (e.NewFocus is DatePickerTextBox textbox) // DatePickerTextBox nutzen, wenn Übergang in Textbox, von der DatePicker dann letzte Wert mit Focus/LostFocus ausgelesen wird trotz eingeben
                {
                    DatePicker datePicker = sender as DatePicker;
                    ControlTemplate datePickerTemplate = datePicker.Template;
                    if (datePickerTemplate != null)
                    {
                        // PART_TextBox is the name of the text box part inside the picker
                        // template.
                        DatePickerTextBox datePickerTextBox = datePickerTemplate.FindName("PART_TextBox", datePicker) as DatePickerTextBox;
                        // If the template or its text box is missing, the stored name is not
                        // cleared.
                        if (datePickerTextBox != null)
                        {
                            // Only a move into this picker's own text box marks the event handled;
                            // moving into another picker's text box just clears the name.
                            if (textbox == datePickerTextBox)
                            {
                                DTPickerIgnoreLostFocus.Text = string.Empty;
                                e.Handled = true;
                                return;
                            }
                            DTPickerIgnoreLostFocus.Text = string.Empty;
                            return;
                        }
                    }
                }
                else
                {
                    // Any other focus target clears the stored name.
                    DTPickerIgnoreLostFocus.Text = string.Empty;
                }
            }
        }
    }
}
