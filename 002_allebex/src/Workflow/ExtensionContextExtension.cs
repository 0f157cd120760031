namespace allebex.Workflow
{
    /// <summary>
    /// Workflow extension through which the activities reach the designer that runs them.
    /// </summary>
    public class ExtensionContextExtension
    {
        public ExtensionContextExtension(CGWFDesigner context)
        {
            Context = context;
        }

        public CGWFDesigner Context { get; private set; }
    }
}
