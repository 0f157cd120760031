using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace allebex
{
    /// <summary>
    /// With HandleUncheckOnClick set, a click on a checked RadioButton unchecks it.
    /// </summary>
    public static class RadioButtonUncheckBehaviour
    {
        public static readonly DependencyProperty HandleUncheckOnClickProperty =
            DependencyProperty.RegisterAttached("HandleUncheckOnClick", typeof(bool), typeof(RadioButtonUncheckBehaviour), new PropertyMetadata(false, OnHandleUncheckOnClickChanged));

        private static void OnHandleUncheckOnClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadioButton radioButton = d as RadioButton;
            if (radioButton == null)
                return;
            if ((bool)e.NewValue)
                radioButton.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            else
                radioButton.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// The press is marked handled, so the button does not go on to check itself again.
        /// </summary>
        private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            RadioButton radioButton = (RadioButton)sender;
            if (radioButton.IsChecked == true)
            {
                radioButton.IsChecked = false;
                e.Handled = true;
            }
        }
    }
}
