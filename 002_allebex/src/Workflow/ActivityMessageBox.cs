/*
 * Workflow activity that does no work itself but hands itself and its context to an
 * extension-supplied callback.
 */
using System.Activities;


namespace allebex.Workflow
{
    public class ActivityMessageBox : NativeActivity
    {

        public InArgument<string> Text { get; set; }
        

        protected override void Execute(NativeActivityContext context)
        {
              
            
            // The workflow host must register an ExtensionContextExtension, because GetExtension
            // returns null otherwise.
            context.GetExtension<ExtensionContextExtension>().Context.Callback(this, context);

        }
    }


}
