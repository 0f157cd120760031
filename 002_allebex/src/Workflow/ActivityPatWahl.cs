/*
 * Workflow activity with an integer output PatNr; execution goes to the extension-supplied
 * callback like ActivityMessageBox.
 */
using System.Activities;


namespace allebex.Workflow
{
    public class ActivityPatWahl : NativeActivity
    {
        public OutArgument<int> PatNr { get; set; }
        

        protected override void Execute(NativeActivityContext context)
        {
              
            
            // Nothing here assigns PatNr.
            context.GetExtension<ExtensionContextExtension>().Context.Callback(this, context);

        }
    }
}
