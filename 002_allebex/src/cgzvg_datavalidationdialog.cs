/*
 * Declares two event handler delegates, each taking the sender as an object plus its own
 * event-args type.
 */
using Xceed.Wpf.DataGrid;

namespace allebex
{
    public delegate void CGDataValidationEventHandler(object sender, CGDataValidationEventArgs e);

    public delegate void CGExecutedCommitEditEventHandler(object sender, CGExecutedCommitEditEventArgs e);
}
