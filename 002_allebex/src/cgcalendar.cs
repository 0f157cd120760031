/*
 * Calendar that looks up a default style keyed to its own type. When a left press lands on a
 * button named PART_TodayButton, it sets SelectedDate to today; this happens in the preview phase,
 * before the base Calendar handles the same press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace allebex
{
    internal class CGCalendar : Calendar
    {
        static CGCalendar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGCalendar), new FrameworkPropertyMetadata(typeof(CGCalendar)));
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            Button b = CGHelper.FindAncestorOrSelf<Button>(e.OriginalSource as UIElement);
            if (b != null && b.Name.Equals("PART_TodayButton"))
            {
                SelectedDate = System.DateTime.Today;
            }
            base.OnPreviewMouseLeftButtonDown(e);    
        }
    }
}
