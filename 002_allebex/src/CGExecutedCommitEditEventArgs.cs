using System.Windows;

namespace allebex
{
    /// <summary>
    /// Routed event data of CGExecutedCommitEdit; OriginalSource is the cell whose edit was
    /// committed.
    /// </summary>
    public class CGExecutedCommitEditEventArgs : RoutedEventArgs
    {
        public CGExecutedCommitEditEventArgs(RoutedEvent routedEvent, object source, object originalSource)
            : base(routedEvent)
        {
            // The first assignment sets OriginalSource as well, the second only Source.
            Source = originalSource;
            Source = source;
        }
    }
}
