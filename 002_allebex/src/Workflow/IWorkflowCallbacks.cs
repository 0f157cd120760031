/*
 * Declares an interface whose only member, PatWahl, takes no arguments and returns an int.
 */
namespace allebex.Workflow
{
    public interface IWorkflowCallbacks
    {
        int PatWahl();
    }
}
