/// <summary>
/// Binders for custom controls. Each stores the native control with its sink and passes a WPF
/// event's args to Module1.DispatchEvent with that sink. Selection changes arrive as
/// SelectionChangedEventArgs, and the index marker's events arrive as plain RoutedEventArgs.
/// </summary>
internal class TeethEventBinder
{
    private unsafe NativeTeethControl* m_Element;
    private unsafe NativeTeethSelectionChangedEvent* m_Event;

    public unsafe TeethEventBinder(NativeTeethControl* element, NativeTeethSelectionChangedEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class ColorPickerEventBinder
{
    private unsafe CWPFCGHSVColorPicker* m_Element;
    private unsafe NativeColorPickerEvent* m_Event;

    public unsafe ColorPickerEventBinder(CWPFCGHSVColorPicker* element, NativeColorPickerEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }
}
/// <summary>
/// RoutedEventArgs fits a Click-style event, so the sink receives only source and routing data.
/// </summary>
internal class IndexMarkerEventBinder
{
    private unsafe CWPFCGIndexMarker* m_Element;
    private unsafe NativeClickEventSource* m_Event;

    public unsafe IndexMarkerEventBinder(CWPFCGIndexMarker* element, NativeClickEventSource* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Forwards selection changes the same way as TeethEventBinder, with a traffic-light control and
/// its own sink type.
/// </summary>
internal class TrafficLightEventBinder
{
    private unsafe CWPFCGTrafficLight* m_Element;
    private unsafe NativeSelectionEventSourceAlt* m_Event;

    public unsafe TrafficLightEventBinder(CWPFCGTrafficLight* element, NativeSelectionEventSourceAlt* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
