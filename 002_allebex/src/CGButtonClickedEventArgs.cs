/*
 * Routed event data for CGButton.CGButtonClickedEvent that carries the clicked button's
 * CGButtonClass in a settable property.
 */
using System.Windows;

namespace allebex
{
    public class CGButtonClickedEventArgs : RoutedEventArgs
    {
        public CGButtonClickedEventArgs(CGButtonClass bc)
            : base(CGButton.CGButtonClickedEvent)
        {
            ButtonClass = bc;
        }
        public CGButtonClass ButtonClass { get; set; }
    }
}
