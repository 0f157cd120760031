/*
 * Builds a workflow designer window in code, starting from an empty Sequence, with a toolbox of
 * three activity types. Start serialises the designed workflow to XAML, loads it back as an
 * activity and runs it with this window attached as an extension, and Callback carries out the
 * steps of the message and patient-selection activities.
 */
using System.Activities;
using System.Activities.Core.Presentation;
using System.Activities.Presentation;
using System.Activities.Presentation.Toolbox;
using System.Activities.Statements;
using System.Activities.XamlIntegration;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace allebex.Workflow
{
    /// <summary>
    /// The workflow designer: toolbox, design surface and properties. Start runs the designed
    /// workflow; its activities call back here and the host answers through IWorkflowCallbacks.
    /// </summary>
    public class CGWFDesigner : Window
    {
        private readonly IWorkflowCallbacks m_Callbacks;
        private readonly WorkflowDesigner m_Designer = new WorkflowDesigner();

        public CGWFDesigner(IWorkflowCallbacks callbacks)
        {
            m_Callbacks = callbacks;
            Title = "Workflow";
            // Registers the standard activity designers before anything is loaded into the design
            // surface.
            new DesignerMetadata().Register();
            m_Designer.Load(new Sequence());

            ToolboxCategory category = new ToolboxCategory("Workflow");
            category.Add(new ToolboxItemWrapper(typeof(Sequence)));
            category.Add(new ToolboxItemWrapper(typeof(ActivityMessageBox)));
            category.Add(new ToolboxItemWrapper(typeof(ActivityPatWahl)));
            ToolboxControl toolbox = new ToolboxControl();
            toolbox.Categories.Add(category);

            Button start = new Button { Content = "Start" };
            start.Click += OnStart;
            DockPanel.SetDock(start, Dock.Top);
            DockPanel.SetDock(toolbox, Dock.Left);
            DockPanel.SetDock(m_Designer.PropertyInspectorView, Dock.Right);
            DockPanel panel = new DockPanel();
            panel.Children.Add(start);
            panel.Children.Add(toolbox);
            panel.Children.Add(m_Designer.PropertyInspectorView);
            // Added last, so with the DockPanel filling with its last child, the design surface
            // takes the space left between the other three.
            panel.Children.Add(m_Designer.View);
            Content = panel;
        }

        private void OnStart(object sender, RoutedEventArgs e)
        {
            // Flush writes pending edits into Text; without it the run could miss the latest
            // changes.
            m_Designer.Flush();
            WorkflowInvoker invoker = new WorkflowInvoker(ActivityXamlServices.Load(new StringReader(m_Designer.Text)));
            invoker.Extensions.Add(new ExtensionContextExtension(this));
            // Invoke runs the workflow synchronously, so the window waits until it ends.
            invoker.Invoke();
        }

        /// <summary>
        /// Does the step of the activity that calls it.
        /// </summary>
        public void Callback(NativeActivity activity, NativeActivityContext context)
        {
            // Any other activity type does nothing here.
            if (activity is ActivityMessageBox messageBox)
                MessageBox.Show(this, messageBox.Text.Get(context));
            else if (activity is ActivityPatWahl patWahl)
                patWahl.PatNr.Set(context, m_Callbacks.PatWahl());
        }
    }
}
