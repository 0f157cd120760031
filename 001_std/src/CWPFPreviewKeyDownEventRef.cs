/*
 * Forwards a Windows Forms PreviewKeyDown to a native key event sink, after
 * Module1.CreateKeyEventArgs converts the args against the stored WPF visual.
 */
using System.Windows.Media;

internal class CWPFPreviewKeyDownEventRef
{
    private unsafe global::KeyEventPtr* m_Event;
    private System.Windows.Media.Visual m_Visual;

    public unsafe CWPFPreviewKeyDownEventRef(global::KeyEventPtr* @event, Visual visual)
    {
        m_Event = @event;
        m_Visual = visual;
    }

    public unsafe void OnEvent(object sender, System.Windows.Forms.PreviewKeyDownEventArgs args)
    {
        Module1.DispatchEvent(m_Event, Module1.CreateKeyEventArgs(args, m_Visual));
    }
}
