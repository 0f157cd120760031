namespace sollelia.z1kfoplan
{
    /// <summary>
    /// Interaction logic for DiaEditplan.xaml
    /// </summary>
    using System;
    using System.Security.Principal;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Microsoft.Win32;
    using allebex;

    public partial class DiaEditplan : CGWindow
    {
        public DiaEditplan()
        {
            InitializeComponent();
            this.CGLEDIT_GENEHMIGUNGSDATUM.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.DatePicker_LostKeyboardFocus);
        }

        /// <summary>
        /// Lost keyboard focus except focus switched from caledar or button
        /// </summary>
        private void DatePicker_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When focus leaves to null or a non-FrameworkElement, the stored name is kept
            // unchanged.
            if (e.NewFocus is FrameworkElement focusElement)
            {
                Type focusType = focusElement.GetType();

                // Types are matched by name, case-insensitively, so a click on a day in the popup
                // counts as staying in the picker. The picker's name is stored in the collapsed
                // DTPickerIgnoreLostFocus block, which holds this state.
                if (focusType == typeof(Calendar) || StringComparer.CurrentCultureIgnoreCase.Compare(focusType.Name, "CalendarDayButton") == 0)
                {
                    // Focus switched from datepicker calendar (e. g. clicked on a date)
                    // => remember the datepicker whose lost focus event is ignored
                    this.DTPickerIgnoreLostFocus.Text = (sender as DatePicker).Name;
                    return;
                }
                else if (e.NewFocus is DatePickerTextBox focusTextbox)
                {
                    // Focus switched to a datepicker textbox
                    DatePicker dtPicker = sender as DatePicker;

                    if (dtPicker.Template is ControlTemplate cTemplate)
                    {
                        // If the template has no "PART_TextBox" part, nothing is cleared or
                        // handled.
                        if (cTemplate.FindName("PART_TextBox", dtPicker) is DatePickerTextBox senderTextBox)
                        {
                            if (ReferenceEquals(focusTextbox, senderTextBox))
                            {
                                // Focus remains in the TextBox of the current datepicker 
                                // => ignore the lost focus event
                                this.DTPickerIgnoreLostFocus.Text = string.Empty;
                                // Marking the event handled stops handlers further up the tree,
                                // unless they were registered with handledEventsToo.
                                e.Handled = true;
                                return;
                            }
                            else
                            {
                                // Focus sitched to another DatePicker textbox
                                this.DTPickerIgnoreLostFocus.Text = string.Empty;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Focus switched to something else
                    this.DTPickerIgnoreLostFocus.Text = string.Empty;
                }
            }
        }
    }
}
