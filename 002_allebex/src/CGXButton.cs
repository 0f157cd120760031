using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// A CGButton with a small second button in its template (PART_XButton); a click on that one
    /// raises CGXButtonClicked instead of Click.
    /// </summary>
    public class CGXButton : CGButton
    {
        public event RoutedEventHandler CGXButtonClicked;

        static CGXButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGXButton), new FrameworkPropertyMetadata(typeof(CGXButton)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Button x = GetTemplateChild("PART_XButton") as Button;
            if (x != null)
                x.Click += OnXButtonClick;
        }

        /// <summary>
        /// Marked handled, so the click does not bubble on as this button's own Click.
        /// </summary>
        private void OnXButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            CGXButtonClicked?.Invoke(this, e);
        }
    }
}
