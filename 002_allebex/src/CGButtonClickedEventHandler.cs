/*
 * Declares a void event-handler delegate that takes a sender object and CGButtonClickedEventArgs.
 */
namespace allebex
{
    public delegate void CGButtonClickedEventHandler(object sender, CGButtonClickedEventArgs e);
}
