/// <summary>
/// Binders for input controls. Each is subscribed to a WPF event and passes the event's args to
/// Module1.DispatchEvent with the native sink it was built with. Sink-only classes sit beside ones
/// that also hold the native control: text boxes, labeled text boxes, password boxes, date pickers,
/// combo boxes, buttons, data grids and tree views. Nothing here filters or defers an event, so
/// each raised event reaches native code synchronously on the thread that raised it.
/// </summary>
internal class TextChangedEventBinder
{
    private unsafe NativeChangeEvent* m_Event;

    public unsafe TextChangedEventBinder(NativeChangeEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.TextChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Holds the labeled text box with its text-changed sink. OnEvent fits TextChangedEventHandler.
/// </summary>
internal class LabeledTextBoxTextChangedEventBinder
{
    private unsafe WpfLabeledTextBox* m_Element;
    private unsafe NativeLabeledTextBoxTextChangedEvent* m_Event;

    public unsafe LabeledTextBoxTextChangedEventBinder(WpfLabeledTextBox* element, NativeLabeledTextBoxTextChangedEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.TextChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// A general RoutedEventHandler binder for events whose args carry only source and routing state.
/// </summary>
internal class RoutedEventBinder
{
    private unsafe NativeRoutedEventSource* m_Event;

    public unsafe RoutedEventBinder(NativeRoutedEventSource* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class LabeledTextBoxRoutedEventBinder
{
    private unsafe WpfLabeledTextBox* m_Element;
    private unsafe NativeLabeledTextBoxRoutedEvent* m_Event;

    public unsafe LabeledTextBoxRoutedEventBinder(WpfLabeledTextBox* element, NativeLabeledTextBoxRoutedEvent* @event)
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
/// Fits KeyEventHandler, so it can be subscribed to any key event with that signature.
/// </summary>
internal class PreviewKeyDownEventBinder
{
    private unsafe KeyEventPtr* m_Event;

    public unsafe PreviewKeyDownEventBinder(KeyEventPtr* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.KeyEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class LabeledTextBoxKeyEventBinder
{
    private unsafe WpfLabeledTextBox* m_Element;
    private unsafe KeyOwnerEventPtr* m_Event;

    public unsafe LabeledTextBoxKeyEventBinder(WpfLabeledTextBox* element, KeyOwnerEventPtr* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Input.KeyEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// OnEvent takes bare RoutedEventArgs, so no text reaches native code through the args.
/// </summary>
internal class PasswordBoxEventBinder
{
    private unsafe WpfPasswordBoxProxy* m_Element;
    private unsafe NativePasswordBoxEvent* m_Event;

    public unsafe PasswordBoxEventBinder(WpfPasswordBoxProxy* element, NativePasswordBoxEvent* @event)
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
/// Takes SelectionChangedEventArgs, the args type that a calendar's SelectedDatesChanged raises,
/// but stores a date-changed sink.
/// </summary>
internal class SelectionChangedEventBinder
{
    private unsafe DateChangedEventPtr* m_Event;

    public unsafe SelectionChangedEventBinder(DateChangedEventPtr* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class DatePickerEventBinder
{
    private unsafe CWPFCGLDatePicker* m_Element;
    private unsafe DateChangedOwnerEventPtr* m_Event;

    public unsafe DatePickerEventBinder(CWPFCGLDatePicker* element, DateChangedOwnerEventPtr* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Forwards combo box text changes with the combo box handle and its sink.
/// </summary>
internal class ComboBoxTextChangedEventBinder
{
    private unsafe ComboBoxHandle* m_Element;
    private unsafe ComboTextChangedEventPtr* m_Event;

    public unsafe ComboBoxTextChangedEventBinder(ComboBoxHandle* element, ComboTextChangedEventPtr* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.TextChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// OnEvent takes plain EventArgs, matching ComboBox.DropDownOpened and DropDownClosed, which are
/// CLR events rather than routed ones.
/// </summary>
internal class DropDownEventBinder
{
    private unsafe ComboEvent* m_Event;

    public unsafe DropDownEventBinder(ComboEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.EventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class ComboBoxDropDownEventBinder
{
    private unsafe ComboBoxHandle* m_Element;
    private unsafe ComboOpenEvent* m_Event;

    public unsafe ComboBoxDropDownEventBinder(ComboBoxHandle* element, ComboOpenEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.EventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Button routed events, such as Click, forwarded with the native button handle and its sink.
/// </summary>
internal class ButtonEventBinder
{
    private unsafe ExtButtonHandle* m_Element;
    private unsafe ButtonEvent* m_Event;

    public unsafe ButtonEventBinder(ExtButtonHandle* element, ButtonEvent* @event)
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
/// DataGridBeginningEditEventArgs carries the row, the column and a Cancel flag that stops the edit
/// when set.
/// </summary>
internal class BeginningEditEventBinder
{
    private unsafe NativeBeginningEditEvent* m_Event;

    public unsafe BeginningEditEventBinder(NativeBeginningEditEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.DataGridBeginningEditEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// Connects a native data grid to its beginning-edit sink; the other CGLDataGrid...EventBinder
/// classes connect its commit-edit and data-validation sinks.
/// </summary>
internal class CGLDataGridBeginningEditEventBinder
{
    private unsafe CWPFCGLDataGrid* m_Element;
    private unsafe NativeCGLDataGridBeginningEditEvent* m_Event;

    public unsafe CGLDataGridBeginningEditEventBinder(CWPFCGLDataGrid* element, NativeCGLDataGridBeginningEditEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.Controls.DataGridBeginningEditEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// OnEvent takes allebex.CGExecutedCommitEditEventArgs, so it fits only events that raise that
/// library type.
/// </summary>
internal class ExecutedCommitEditEventBinder
{
    private unsafe NativeExecutedCommitEditEvent* m_Event;

    public unsafe ExecutedCommitEditEventBinder(NativeExecutedCommitEditEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, allebex.CGExecutedCommitEditEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class CGLDataGridExecutedCommitEditEventBinder
{
    private unsafe CWPFCGLDataGrid* m_Element;
    private unsafe NativeCGLDataGridExecutedCommitEditEvent* m_Event;

    public unsafe CGLDataGridExecutedCommitEditEventBinder(CWPFCGLDataGrid* element, NativeCGLDataGridExecutedCommitEditEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, allebex.CGExecutedCommitEditEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// OnEvent takes allebex.CGDataValidationEventArgs, so it fits only events that raise that library
/// type.
/// </summary>
internal class DataValidationEventBinder
{
    private unsafe NativeDataValidationEvent* m_Event;

    public unsafe DataValidationEventBinder(NativeDataValidationEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, allebex.CGDataValidationEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class CGLDataGridDataValidationEventBinder
{
    private unsafe CWPFCGLDataGrid* m_Element;
    private unsafe NativeCGLDataGridDataValidationEvent* m_Event;

    public unsafe CGLDataGridDataValidationEventBinder(CWPFCGLDataGrid* element, NativeCGLDataGridDataValidationEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, allebex.CGDataValidationEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// RoutedPropertyChangedEventArgs&lt;object&gt; carries the old and new selected item, as
/// TreeView.SelectedItemChanged raises them.
/// </summary>
internal class SelectedItemChangedEventBinder
{
    private unsafe NativeSelectedItemChangedEvent* m_Event;

    public unsafe SelectedItemChangedEventBinder(NativeSelectedItemChangedEvent* @event)
    {
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
internal class TreeViewSelectedItemChangedEventBinder
{
    private unsafe NativeTreeView* m_Element;
    private unsafe NativeTreeViewSelectedItemChangedEvent* m_Event;

    public unsafe TreeViewSelectedItemChangedEventBinder(NativeTreeView* element, NativeTreeViewSelectedItemChangedEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
/// <summary>
/// RoutedEventArgs fits TreeViewItem.Expanded and Collapsed, which bubble up to the tree.
/// </summary>
internal class TreeViewExpandCollapseEventBinder
{
    private unsafe NativeTreeView* m_Element;
    private unsafe NativeTreeViewExpandCollapseEvent* m_Event;

    public unsafe TreeViewExpandCollapseEventBinder(NativeTreeView* element, NativeTreeViewExpandCollapseEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public unsafe void OnEvent(object sender, System.Windows.RoutedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }
}
