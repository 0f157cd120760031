/// <summary>
/// Keeps the native tab event sink pointer; it does not own it.
/// </summary>
internal class NativeJpTabBinder
{
    private unsafe NativeTabEvent* m_Event;

    public unsafe NativeJpTabBinder(NativeTabEvent* @event)
    {
        m_Event = @event;
    }
}
/// <summary>
/// Connects the native tab control to its event sink.
/// </summary>
internal class TabControlEventBinder
{
    private unsafe CWPFCGTabControl* m_Element;
    private unsafe NativeTabControlEvent2* m_Event;

    public unsafe TabControlEventBinder(CWPFCGTabControl* element, NativeTabControlEvent2* @event)
    {
        m_Element = element;
        m_Event = @event;
    }
}
