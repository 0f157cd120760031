/*
 * Keeps the attached element from handling mouse wheel input and passes it on to its ancestors;
 * attaching and detaching add and remove the PreviewMouseWheel handler.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows.Input;
using System.Windows;

namespace allebex
{
   public sealed class IgnoreMouseWheelBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
            base.OnDetaching();
        }

        private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview event handled stops the original wheel event. The copy keeps the
            // device, timestamp and delta and bubbles up from the element.
            e.Handled = true;

            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent
            };

            AssociatedObject.RaiseEvent(eventArg);
        }
    }
}
