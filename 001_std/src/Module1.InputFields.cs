/*
 * Connects native control wrappers to WPF input controls: a labeled text box, a password box, a
 * date picker and a combo box. Every wrapper-based method reads the managed element from the
 * wrapper's slot at byte offset 28 through netFrameworkElement_get. It casts that element with as
 * to the expected CGL control, then forwards a property get, a property set or a method call. The
 * three Initialize methods create the password box, date picker and combo box elements and put
 * them in that slot, so those controls' other accessors here depend on them having run. Event
 * attach methods first pass the native event pointer to RegisterEventHandler, then subscribe a
 * binder's OnEvent to the WPF event. The target is either the wrapper's own element or a control
 * found by name inside a dialog.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using NativeAtl;
using allebex;

internal partial class Module1
{
    /// <summary>
    /// Because the element is cast with as, a slot holding a different control type yields null,
    /// and the member access then throws NullReferenceException; the same holds for every accessor
    /// in this file.
    /// </summary>
    internal static unsafe void SetMaxLineCount(WpfLabeledTextBox* wrapper, int value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox).MaxLineCount = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetCanUndo(WpfLabeledTextBox* wrapper)
    {
        // The cast to TextBoxBase reaches the stock WPF CanUndo. The U1 attribute marshals the
        // result to native callers as a one-byte bool.
        return ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).CanUndo;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetIsUndoEnabled(WpfLabeledTextBox* wrapper)
    {
        // Reports whether the base text box records edits for undo; UndoIfPossible relies on
        // CanUndo, which depends on this being on.
        return ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).IsUndoEnabled;
    }

    /// <summary>
    /// The native flag arrives as a single byte, per the U1 marshalling attribute, and is written
    /// straight to the TextBoxBase property.
    /// </summary>
    internal static unsafe void SetIsUndoEnabled(WpfLabeledTextBox* wrapper, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).IsUndoEnabled = value;
    }

    /// <summary>
    /// The native characters are copied into a new managed string and passed through
    /// GetCachedString before assignment, so this text box holds its display bounds as strings
    /// rather than DateTime values.
    /// </summary>
    internal static unsafe void SetDisplayDateStart(WpfLabeledTextBox* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox).DisplayDateStart = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    /// <summary>
    /// Same conversion as SetDisplayDateStart, applied to the upper bound.
    /// </summary>
    internal static unsafe void SetDisplayDateEnd(WpfLabeledTextBox* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox).DisplayDateEnd = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    internal static unsafe void SelectAllDeferred(WpfLabeledTextBox* wrapper)
    {
        // Queues CGHelper.SelectAll on the calling thread's dispatcher at Background priority, so
        // it runs after pending higher-priority work such as input and rendering instead of
        // immediately. The text box is looked up now and passed as the action's argument.
        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, (Delegate)new Action<TextBox>(CGHelper.SelectAll), (object)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox));
    }

    internal static unsafe void ClearText(WpfLabeledTextBox* wrapper)
    {
        ((TextBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).Clear();
    }

    /// <summary>
    /// The native text is converted as in the setters and added after the existing content by
    /// TextBoxBase.AppendText, leaving earlier text in place.
    /// </summary>
    internal static unsafe void AppendText2(WpfLabeledTextBox* wrapper, NativeString* text)
    {
        ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).AppendText(GetCachedString(new string(GetNativeStringChars((NativeString2*)text))));
    }

    /// <summary>
    /// Turns the caret's character offset into a zero-based line and column written through the two
    /// pointers. Example: with text "ab\ncd" and caret index 4, the line index is 1, that line
    /// starts at index 3, and the column is 4 - 3 = 1.
    /// </summary>
    internal static unsafe void GetCaretPosition(WpfLabeledTextBox* wrapper, int* lineIndex, int* columnIndex)
    {
        CGLTextBox textBox = netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox;
        int caretIndex = ((TextBox)textBox).CaretIndex;
        *lineIndex = ((TextBox)textBox).GetLineIndexFromCharacterIndex(caretIndex);
        // A negative line index is replaced by 0, so the first line is used for the line-start
        // lookup.
        if (*lineIndex < 0)
            *lineIndex = 0;
        int lineStart = ((TextBox)textBox).GetCharacterIndexFromLineIndex(*lineIndex);
        // A negative line start is treated as 0, so the column then equals the caret index itself.
        if (lineStart < 0)
            lineStart = 0;
        *columnIndex = caretIndex - lineStart;
    }

    internal static unsafe void UndoIfPossible(WpfLabeledTextBox* wrapper)
    {
        // Unlike the plain property getters, this reads the element once into a local and uses it
        // for both the check and the call.
        CGLTextBox textBox = netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox;
        // Checking CanUndo first turns the call into a no-op when there is nothing to undo.
        if (!((TextBoxBase)textBox).CanUndo)
            return;
        ((TextBoxBase)textBox).Undo();
    }

    internal static unsafe void ScrollToEnd2(WpfLabeledTextBox* wrapper)
    {
        ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).ScrollToEnd();
    }

    internal static unsafe void AttachTextChanged(WpfLabeledTextBox* wrapper, NativeChangeEvent* @event)
    {
        // The wrapper itself is registered as the CWPFEventHandler. The routed event and delegate
        // arguments are null here because the subscription goes through the CLR TextChanged event
        // rather than AddHandler.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).TextChanged += new TextChangedEventHandler(new TextChangedEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachTextChanged(WpfLabeledTextBox* wrapper, NativeLabeledTextBoxTextChangedEvent* @event)
    {
        // This overload's binder receives the wrapper as well as the event pointer, unlike
        // TextChangedEventBinder, which gets only the event.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).TextChanged += new TextChangedEventHandler(new LabeledTextBoxTextChangedEventBinder(wrapper, @event).OnEvent);
    }

    internal static unsafe void AttachTextChanged(NativeString* name, CWPFDialog* dialog, NativeChangeEvent* @event)
    {
        // The name-based overload finds the text box with FindNodeByName on the dialog, and
        // registers the event with the CWPFEventHandler at byte offset 152 of the dialog instead
        // of with a control wrapper.
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)@event, null, null);
        ((TextBoxBase)(FindNodeByName((CWPFWndBase*)dialog, name) as CGLTextBox)).TextChanged += new TextChangedEventHandler(new TextChangedEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachSelectionChanged(WpfLabeledTextBox* wrapper, NativeRoutedEventSource* @event)
    {
        // Same registration pattern as AttachTextChanged, for the routed SelectionChanged event
        // delivered through RoutedEventBinder.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).SelectionChanged += new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachSelectionChanged(WpfLabeledTextBox* wrapper, NativeLabeledTextBoxRoutedEvent* @event)
    {
        // Wrapper-aware variant: LabeledTextBoxRoutedEventBinder receives both the wrapper and the
        // event pointer.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((TextBoxBase)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).SelectionChanged += new RoutedEventHandler(new LabeledTextBoxRoutedEventBinder(wrapper, @event).OnEvent);
    }

    internal static unsafe void AttachSelectionChanged(NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {
        // Dialog variant: looks the control up by name and registers against the dialog's handler
        // at offset 152.
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)@event, null, null);
        ((TextBoxBase)(FindNodeByName((CWPFWndBase*)dialog, name) as CGLTextBox)).SelectionChanged += new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachReturnHandler(WpfLabeledTextBox* wrapper, NativeRoutedEventSource* @event)
    {
        // CGReturn is an event declared on CGLTextBox, not on a WPF base class, so no base-class
        // cast is needed before subscribing.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox).CGReturn += new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachReturnHandler(WpfLabeledTextBox* wrapper, NativeLabeledTextBoxRoutedEvent* @event)
    {
        // Wrapper-aware variant of the CGReturn subscription, using
        // LabeledTextBoxRoutedEventBinder.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox).CGReturn += new RoutedEventHandler(new LabeledTextBoxRoutedEventBinder(wrapper, @event).OnEvent);
    }

    internal static unsafe void AttachReturnHandler(NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {
        // Dialog variant: if the name does not resolve to a CGLTextBox, the as cast yields null
        // and the subscription throws.
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)@event, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as CGLTextBox).CGReturn += new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachPreviewKeyDown(WpfLabeledTextBox* wrapper, KeyEventPtr* @event)
    {
        // PreviewKeyDown is the tunneling key event on UIElement, so the binder sees each key
        // press before the text box handles it.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((UIElement)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).PreviewKeyDown += new KeyEventHandler(new PreviewKeyDownEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachPreviewKeyDown(WpfLabeledTextBox* wrapper, KeyOwnerEventPtr* @event)
    {
        // Wrapper-aware variant, with LabeledTextBoxKeyEventBinder receiving the wrapper and the
        // event.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((UIElement)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLTextBox)).PreviewKeyDown += new KeyEventHandler(new LabeledTextBoxKeyEventBinder(wrapper, @event).OnEvent);
    }

    internal static unsafe void AttachPreviewKeyDown(NativeString* name, CWPFDialog* dialog, KeyEventPtr* @event)
    {
        // Dialog variant of the PreviewKeyDown subscription, found by name and registered at the
        // dialog's offset 152.
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)@event, null, null);
        ((UIElement)(FindNodeByName((CWPFWndBase*)dialog, name) as CGLTextBox)).PreviewKeyDown += new KeyEventHandler(new PreviewKeyDownEventBinder(@event).OnEvent);
    }

    /// <summary>
    /// Stores the window pointer at offset 36 as a 32-bit int, creates a CGLPasswordBox in the slot
    /// at offset 28, and names it from the native string at offset 24. It then sets the byte at
    /// offset 40 to 1 and applies the label at offset 44. Every path that completes returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializePasswordBox(WpfPasswordBoxProxy* wrapper, CWPFWndBase* wnd)
    {
        *(int*)((byte*)wrapper + 36) = (int)wnd;
        // The slot must be filled before the Name and label lines, which read the element back
        // through netFrameworkElement_get.
        NativeControlRef* elementSlot = (NativeControlRef*)((byte*)wrapper + 28);
        netFrameworkElement_set(elementSlot, new CGLPasswordBox());
        netFrameworkElement_get(elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)wrapper + 24))));
        *(sbyte*)((byte*)wrapper + 40) = 1;
        NativeString2* label = (NativeString2*)((byte*)wrapper + 44);
        // An empty native label leaves LabelText at the control's default instead of assigning an
        // empty string.
        if (!IsNativeStringEmpty(label))
            (netFrameworkElement_get(elementSlot) as CGLPasswordBox).LabelText = GetCachedString(new string(GetNativeStringChars(label)));
        return true;
    }

    internal static unsafe void SetPasswordLabel(WpfPasswordBoxProxy* wrapper, NativeString* value)
    {
        // An empty native string clears the label by assigning null; any other value is converted
        // and passed through GetCachedString.
        if (IsNativeStringEmpty((NativeString2*)value))
            (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox).LabelText = (string)null;
        else
            (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox).LabelText = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetIsMandatory(WpfPasswordBoxProxy* wrapper)
    {
        // Reads the mandatory flag defined on CGLPasswordBox and returns it as a one-byte bool.
        return (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox).IsMandatory;
    }

    internal static unsafe void SetIsMandatory(WpfPasswordBoxProxy* wrapper, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox).IsMandatory = value;
    }

    /// <summary>
    /// Converts the native string and assigns it to the Password property of CGLPasswordBox.
    /// </summary>
    internal static unsafe void SetPassword(WpfPasswordBoxProxy* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox).Password = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    internal static unsafe void SetShowShowButton(WpfPasswordBoxProxy* wrapper, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox).ShowShowButton = value;
    }

    internal static unsafe void AttachPasswordChanged(WpfPasswordBoxProxy* wrapper, NativeRoutedEventSource* @event)
    {
        // Here the delegate is built before registration, because the same instance is given to
        // RegisterEventHandler together with PasswordBox.PasswordChangedEvent and then added with
        // AddHandler.
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        // Unlike the text box overloads, registration receives the routed event and the delegate
        // instead of nulls, because the subscription uses AddHandler.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, PasswordBox.PasswordChangedEvent, routedEventHandler);
        ((UIElement)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox)).AddHandler(PasswordBox.PasswordChangedEvent, (Delegate)routedEventHandler);
    }

    internal static unsafe void AttachPasswordChanged(WpfPasswordBoxProxy* wrapper, NativePasswordBoxEvent* @event)
    {
        // Wrapper-aware variant: PasswordBoxEventBinder receives both the proxy and the event
        // pointer.
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new PasswordBoxEventBinder(wrapper, @event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, PasswordBox.PasswordChangedEvent, routedEventHandler);
        ((UIElement)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox)).AddHandler(PasswordBox.PasswordChangedEvent, (Delegate)routedEventHandler);
    }

    internal static unsafe void AttachPasswordChanged(NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        // The found element is kept in a local because it is needed twice: as an extra argument to
        // RegisterEventHandler and as the AddHandler target.
        UIElement passwordBox = FindNodeByName((CWPFWndBase*)dialog, name) as CGLPasswordBox;
        // This dialog overload passes the password box itself as a fifth argument, in addition to
        // the routed event and delegate.
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)@event, PasswordBox.PasswordChangedEvent, routedEventHandler, passwordBox);
        passwordBox.AddHandler(PasswordBox.PasswordChangedEvent, (Delegate)routedEventHandler);
    }

    internal static unsafe void ClearPassword(WpfPasswordBoxProxy* wrapper)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLPasswordBox).Clear();
    }

    /// <summary>
    /// Mirrors InitializePasswordBox with the same offsets (window at 36, element slot at 28, name
    /// at 24, flag byte at 40, label at 44), but creates a CGLDatePicker. It also returns true on
    /// every completed path.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeDatePicker(CWPFCGLDatePicker* wrapper, CWPFWndBase* wnd)
    {
        *(int*)((byte*)wrapper + 36) = (int)wnd;
        NativeControlRef* elementSlot = (NativeControlRef*)((byte*)wrapper + 28);
        netFrameworkElement_set(elementSlot, new CGLDatePicker());
        netFrameworkElement_get(elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)wrapper + 24))));
        *(sbyte*)((byte*)wrapper + 40) = 1;
        NativeString2* label = (NativeString2*)((byte*)wrapper + 44);
        if (!IsNativeStringEmpty(label))
            (netFrameworkElement_get(elementSlot) as CGLDatePicker).LabelText = GetCachedString(new string(GetNativeStringChars(label)));
        return true;
    }

    /// <summary>
    /// Clears the date picker by setting the WPF DatePicker.Text to an empty string.
    /// </summary>
    internal static unsafe void ClearDatePickerText(CWPFCGLDatePicker* wrapper)
    {
        ((DatePicker)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker)).Text = string.Empty;
    }

    /// <summary>
    /// Calls the Undo defined on CGLDatePicker directly, with no CanUndo-style guard like the one
    /// in UndoIfPossible.
    /// </summary>
    internal static unsafe void UndoDatePicker(CWPFCGLDatePicker* wrapper)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).Undo();
    }

    internal static unsafe void SetDatePickerLabel(CWPFCGLDatePicker* wrapper, NativeString* value)
    {
        // Same empty-to-null label rule as SetPasswordLabel.
        if (IsNativeStringEmpty((NativeString2*)value))
            (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).LabelText = (string)null;
        else
            (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).LabelText = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetDatePickerIsMandatory(CWPFCGLDatePicker* wrapper)
    {
        // Reads the mandatory flag defined on CGLDatePicker.
        return (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).IsMandatory;
    }

    internal static unsafe void SetDatePickerIsMandatory(CWPFCGLDatePicker* wrapper, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).IsMandatory = value;
    }

    /// <summary>
    /// The converted native string is assigned to the Data property of CGLDatePicker as text.
    /// </summary>
    internal static unsafe void SetDatePickerData(CWPFCGLDatePicker* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).Data = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    /// <summary>
    /// For the date picker, display bounds are passed as strings to CGLDatePicker methods rather
    /// than assigned to properties as on the text box.
    /// </summary>
    internal static unsafe void SetDatePickerDisplayStart(CWPFCGLDatePicker* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).SetDisplayDateStart(GetCachedString(new string(GetNativeStringChars((NativeString2*)value))));
    }

    /// <summary>
    /// Upper-bound counterpart of SetDatePickerDisplayStart, using the same string conversion.
    /// </summary>
    internal static unsafe void SetDatePickerDisplayEnd(CWPFCGLDatePicker* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker).SetDisplayDateEnd(GetCachedString(new string(GetNativeStringChars((NativeString2*)value))));
    }

    internal static unsafe void AttachSelectedDateChanged(CWPFCGLDatePicker* wrapper, DateChangedEventPtr* @event)
    {
        // SelectedDateChanged is a CLR event typed EventHandler<SelectionChangedEventArgs>, so
        // registration passes nulls and SelectionChangedEventBinder adapts it for the native
        // event.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((DatePicker)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker)).SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(new SelectionChangedEventBinder(@event).OnEvent);
    }

    internal static unsafe void AttachSelectedDateChanged(CWPFCGLDatePicker* wrapper, DateChangedOwnerEventPtr* @event)
    {
        // Wrapper-aware variant using DatePickerEventBinder, which receives the wrapper and the
        // event pointer.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((DatePicker)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLDatePicker)).SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(new DatePickerEventBinder(wrapper, @event).OnEvent);
    }

    internal static unsafe void AttachSelectedDateChanged(NativeString* name, CWPFDialog* dialog, DateChangedEventPtr* @event)
    {
        // Dialog variant: the picker is found by name and the event is registered at the dialog's
        // offset 152.
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)@event, null, null);
        ((DatePicker)(FindNodeByName((CWPFWndBase*)dialog, name) as CGLDatePicker)).SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(new SelectionChangedEventBinder(@event).OnEvent);
    }

    /// <summary>
    /// Same sequence as the other Initialize methods, except the combo box label is read from
    /// offset 60 rather than 44.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeComboBox(ComboBoxHandle* wrapper, CWPFWndBase* wnd)
    {
        *(int*)((byte*)wrapper + 36) = (int)wnd;
        NativeControlRef* elementSlot = (NativeControlRef*)((byte*)wrapper + 28);
        netFrameworkElement_set(elementSlot, new CGLComboBox());
        netFrameworkElement_get(elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)wrapper + 24))));
        *(sbyte*)((byte*)wrapper + 40) = 1;
        // Offset 60 differs from the other controls' 44, because the combo box handle also uses
        // offset 56 for its bound matrix.
        NativeString2* label = (NativeString2*)((byte*)wrapper + 60);
        if (!IsNativeStringEmpty(label))
            (netFrameworkElement_get(elementSlot) as CGLComboBox).LabelText = GetCachedString(new string(GetNativeStringChars(label)));
        return true;
    }

    internal static unsafe void BindItemsSource(ComboBoxHandle* wrapper, CWPFMatrixBase* matrix, int col)
    {
        // A null matrix removes any ItemsSource binding; in every case the matrix pointer, null
        // included, is then stored at offset 56 as a 32-bit int.
        if (matrix == null)
            BindingOperations.ClearBinding((DependencyObject)netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)), ItemsControl.ItemsSourceProperty);
        else
        {
            // Binds ItemsSource to the rows that GetRowsRef returns for the matrix, replacing any
            // earlier binding.
            netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)).SetBinding(ItemsControl.ItemsSourceProperty, new Binding()
            {
                Source = GetRowsRef(matrix)
            });
            // A non-negative column becomes DisplayMemberPath as its decimal text: column 2 gives
            // "2". A negative column leaves the previous DisplayMemberPath unchanged.
            if (col >= 0)
                ((ItemsControl)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).DisplayMemberPath = Convert.ToString(col);
        }
        *(int*)((byte*)wrapper + 56) = (int)matrix;
    }

    internal static unsafe void BindForegroundColor(ComboBoxHandle* wrapper, int col)
    {
        // Binds each ComboBoxItem's Foreground to the given column through BindCGColorToColumn,
        // passing the element and the item type.
        BindCGColorToColumn(Control.ForegroundProperty, col, netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)), typeof(ComboBoxItem));
    }

    internal static unsafe void BindTextAndForeground(ComboBoxHandle* wrapper, CWPFMatrixBase* matrix, int textcol, int foregroundcol)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).BindForegroundColumn(textcol, foregroundcol);
        // The foreground column is set up on the combo box first; the items are then bound with
        // textcol as the display column.
        Module1.BindItemsSource(wrapper, matrix, textcol);
    }

    internal static unsafe void SetComboBoxLabel(ComboBoxHandle* wrapper, NativeString* value)
    {
        // Same empty-to-null label rule as the password box and date picker.
        if (IsNativeStringEmpty((NativeString2*)value))
            (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).LabelText = (string)null;
        else
            (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).LabelText = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetComboBoxIsMandatory(ComboBoxHandle* wrapper)
    {
        // Reads the mandatory flag defined on CGLComboBox.
        return (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).IsMandatory;
    }

    internal static unsafe void SetComboBoxIsMandatory(ComboBoxHandle* wrapper, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).IsMandatory = value;
    }

    internal static unsafe CGTextClass.TextClassKind GetTextClass(ComboBoxHandle* wrapper)
    {
        // Converts the control's allebex.CGTextClass value to CGTextClass.TextClassKind by a
        // numeric cast, so the two enums must share underlying values.
        return (CGTextClass.TextClassKind)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).TextClass;
    }

    internal static unsafe void SetTextClass(ComboBoxHandle* wrapper, CGTextClass.TextClassKind value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).TextClass = (allebex.CGTextClass)value;
    }

    /// <summary>
    /// Assigns the converted native string to the Data property of CGLComboBox.
    /// </summary>
    internal static unsafe void SetComboBoxData(ComboBoxHandle* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).Data = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    internal static unsafe int GetMaxLength(ComboBoxHandle* wrapper)
    {
        // Reads MaxLength as declared on CGLComboBox, not a WPF ComboBox member.
        return (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).MaxLength;
    }

    /// <summary>
    /// Writes the value unchanged to the same CGLComboBox property that GetMaxLength reads.
    /// </summary>
    internal static unsafe void SetMaxLength3(ComboBoxHandle* wrapper, int value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).MaxLength = value;
    }

    /// <summary>
    /// Converts the native string and assigns it as the combo box's watermark text.
    /// </summary>
    internal static unsafe void SetWatermark(ComboBoxHandle* wrapper, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox).Watermark = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetIsDropDownOpen(ComboBoxHandle* wrapper)
    {
        // The cast reaches the stock WPF ComboBox property that reports whether the drop-down is
        // shown.
        return ((ComboBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).IsDropDownOpen;
    }

    /// <summary>
    /// Setting this property opens or closes the drop-down directly.
    /// </summary>
    internal static unsafe void SetIsDropDownOpen(ComboBoxHandle* wrapper, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((ComboBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).IsDropDownOpen = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetIsEditable(ComboBoxHandle* wrapper)
    {
        // Reads the WPF ComboBox IsEditable flag, which decides whether the user can type text.
        return ((ComboBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).IsEditable;
    }

    /// <summary>
    /// Writes the WPF ComboBox IsEditable flag.
    /// </summary>
    internal static unsafe void SetIsEditable(ComboBoxHandle* wrapper, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ((ComboBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).IsEditable = value;
    }

    internal static unsafe double GetMaxDropDownHeight(ComboBoxHandle* wrapper)
    {
        // Returns the WPF ComboBox drop-down height limit in device-independent units.
        return ((ComboBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).MaxDropDownHeight;
    }

    /// <summary>
    /// Sets the WPF ComboBox drop-down height limit.
    /// </summary>
    internal static unsafe void SetMaxDropDownHeight(ComboBoxHandle* wrapper, double value)
    {
        ((ComboBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).MaxDropDownHeight = value;
    }

    internal static unsafe void AttachComboTextChanged(ComboBoxHandle* wrapper, NativeChangeEvent* @event)
    {
        TextChangedEventHandler changedEventHandler = new TextChangedEventHandler(new TextChangedEventBinder(@event).OnEvent);
        // ComboBox exposes no TextChanged event, so the handler is added for
        // TextBoxBase.TextChangedEvent with AddHandler; this catches the bubbling event from a
        // text box inside the combo box. The event and delegate are registered as well.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, TextBoxBase.TextChangedEvent, changedEventHandler);
        ((UIElement)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).AddHandler(TextBoxBase.TextChangedEvent, (Delegate)changedEventHandler);
    }

    internal static unsafe void AttachComboTextChanged(ComboBoxHandle* wrapper, ComboTextChangedEventPtr* @event)
    {
        // Wrapper-aware variant: ComboBoxTextChangedEventBinder receives the handle and the event
        // pointer.
        TextChangedEventHandler changedEventHandler = new TextChangedEventHandler(new ComboBoxTextChangedEventBinder(wrapper, @event).OnEvent);
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, TextBoxBase.TextChangedEvent, changedEventHandler);
        ((UIElement)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).AddHandler(TextBoxBase.TextChangedEvent, (Delegate)changedEventHandler);
    }

    internal static unsafe void AttachComboTextChanged(NativeString* name, CWPFDialog* dialog, NativeChangeEvent* @event)
    {
        TextChangedEventHandler changedEventHandler = new TextChangedEventHandler(new TextChangedEventBinder(@event).OnEvent);
        UIElement comboBox = FindNodeByName((CWPFWndBase*)dialog, name) as CGLComboBox;
        // As in the password box dialog overload, the found combo box is passed to
        // RegisterEventHandler along with the routed event and delegate.
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)@event, TextBoxBase.TextChangedEvent, changedEventHandler, comboBox);
        comboBox.AddHandler(TextBoxBase.TextChangedEvent, (Delegate)changedEventHandler);
    }

    internal static unsafe void AttachDropDownClosed(ComboBoxHandle* wrapper, ComboEvent* @event)
    {
        // DropDownClosed is a plain CLR EventHandler event, so registration passes nulls and
        // DropDownEventBinder forwards each close to the native event.
        RegisterEventHandler((CWPFEventHandler*)wrapper, (void*)@event, null, null);
        ((ComboBox)(netFrameworkElement_get((NativeControlRef*)((byte*)wrapper + 28)) as CGLComboBox)).DropDownClosed += new EventHandler(new DropDownEventBinder(@event).OnEvent);
    }
}
