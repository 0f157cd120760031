/*
 * Popup with a calendar for picking a date into a target that is either a CGLTextBox or a
 * CGLComboBox. On open it limits the calendar to the optional start and end bounds, hides the
 * Today button when today falls outside them, and preselects the target's current Data. Picking a
 * date writes it back to the target as an eight-digit year-month-day string and closes the popup.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace allebex
{
    //----------------------------------------------------------------------
    /// <summary>
    /// Standard material for CGPopupCalendar.xaml
    /// </summary>
    public partial class CGPopupCalendar : Popup
    {
        private UIElement m_Target;
        private string m_DisplayDateStart;
        private string m_DisplayDateEnd;

        /// <summary>
        /// True means the target is cast to CGLTextBox, false to CGLComboBox. A target of the other
        /// type makes the cast throw.
        /// </summary>
        private bool m_bTextBox;

        public CGPopupCalendar(UIElement target, string displaydatestart, string displaydateend, bool textbox = true)
        {
            m_Target = target;
            m_DisplayDateStart = displaydatestart;
            m_DisplayDateEnd = displaydateend;
            m_bTextBox = textbox;
            InitializeComponent();
        }
        //----------------------------------------------------------------------
        protected override void OnOpened(EventArgs e)
        {
            // fix focus on calendar
            Unfocusable(TheCalendar);

            // Set when today lies before the start bound or after the end bound. A bound that
            // fails to parse is traced and left unset.
            bool bFoundToday = false;

            string date;

            if (!string.IsNullOrEmpty(m_DisplayDateStart))
            {
                try
                {
                    DateTime dtstart = CGHelper.StringToDateTime(m_DisplayDateStart);
                    TheCalendar.DisplayDateStart = dtstart;
                    if (DateTime.Today < dtstart)
                        bFoundToday = true;
                }
                catch (Exception ex)
                {
                    CGHelper.CGWPFTrace("CGPopupCalendar.OnOpened", ex, null);
                }
            }
            if (!string.IsNullOrEmpty(m_DisplayDateEnd))
            {
                try
                {
                    DateTime dtend = CGHelper.StringToDateTime(m_DisplayDateEnd);
                    TheCalendar.DisplayDateEnd = dtend;
                    if (DateTime.Today > dtend)
                        bFoundToday = true;
                }
                catch (Exception ex)
                {
                    CGHelper.CGWPFTrace("CGPopupCalendar.OnOpened", ex, null);
                }
            }
            if (bFoundToday)
            {
                // The button is only hidden if CGHelper.FindChild returns it.
                Button todayButton = CGHelper.FindChild<Button>(TheCalendar, "PART_TodayButton");
                if (todayButton != null)
                {
                    todayButton.Visibility = Visibility.Collapsed;
                }
            }
            date = "";
            // An empty Data leaves the calendar without a preselected date.
            if (m_bTextBox)
            {
                CGLTextBox t = (CGLTextBox)m_Target;
                date = t.Data;
            }
            else
            {
                CGLComboBox c = (CGLComboBox)m_Target;
                date = c.Data;
            }
            TheCalendar.SelectedDatesChanged -= new EventHandler<SelectionChangedEventArgs>(OnChanged);
            if (! string.IsNullOrEmpty(date))
            {
                try
                {
                    TheCalendar.SelectedDate = CGHelper.StringToDateTime(date);
                }
                catch (Exception ex)
                {
                    CGHelper.CGWPFTrace("CGPopupCalendar.OnOpened", ex, null);
                }
            }
            // Taken off before the selection above is set and added after it, so setting it does not
            // close the popup at once and each open adds the handler once.
            TheCalendar.SelectedDatesChanged += new EventHandler<SelectionChangedEventArgs>(OnChanged);
        }
        //----------------------------------------------------------------------
        private void OnChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection writes nothing to the target, but the popup still closes.
            if (TheCalendar.SelectedDate.HasValue)
            {
                if (m_bTextBox)
                {
                    CGLTextBox t = (CGLTextBox)m_Target;
                    t.Data = TheCalendar.SelectedDate.Value.ToString("yyyyMMdd");
                }
                else
                {
                    CGLComboBox c = (CGLComboBox)m_Target;
                    c.Data = TheCalendar.SelectedDate.Value.ToString("yyyyMMdd");
                }
            }
            IsOpen = false;

       }
        //----------------------------------------------------------------------
        private void Unfocusable(UIElement parent)
        {
            parent.Focusable = false;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                UIElement visualChild = VisualTreeHelper.GetChild(parent, i) as UIElement;
                if (visualChild != null)
                {
                    Unfocusable(visualChild);
                }
            }
            foreach (object logicalChild in LogicalTreeHelper.GetChildren(parent))
            {
                UIElement childUIElement = logicalChild as UIElement;
                if (childUIElement != null)
                {
                    Unfocusable(childUIElement);
                }
            }
        }
        //----------------------------------------------------------------------
    }
}
