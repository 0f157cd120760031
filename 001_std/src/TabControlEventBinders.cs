/// <summary>
/// Forward tab selection changes to native sinks at once, when the event is raised, unlike the
/// pending binders that defer through the dispatcher. The second binder also holds the native tab
/// control.
/// </summary>
internal class TabSelectionChangedEventBinder
{
    private unsafe NativePendingEvent* m_Event;

    public unsafe TabSelectionChangedEventBinder(NativePendingEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class TabControlEventBinder
{
    private unsafe CWPFCGTabControl* m_Element;
    private unsafe NativeTabControlEvent* m_Event;

    public unsafe TabControlEventBinder(CWPFCGTabControl* element, NativeTabControlEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
