/*
 * Connects native control handles to WPF controls: most methods take a handle, resolve its element
 * slot at offset 28 through netFrameworkElement_get, cast the result with as, and then read or
 * write one property. The Create methods fill that slot with a new control, name it from the
 * native string at offset 24, store the window pointer as 32 bits at offset 36, set the byte at
 * offset 40 to 1, and apply optional values only when they are nonzero or non-empty. Native
 * strings go through GetNativeStringChars and GetCachedString before they are assigned. Native
 * kind values are cast to WPF or library enums by number. Attach methods first register with
 * RegisterEventHandler, on the handle or at dialog offset 152, and then subscribe a binder's
 * OnEvent.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using allebex;
using NativeAtl;

internal partial class Module1
{
    /// <summary>
    /// The ComboOpenEvent overloads bind through ComboBoxDropDownEventBinder, which receives the
    /// handle as well as the event. The ComboEvent overloads use DropDownEventBinder, which
    /// receives only the event.
    /// </summary>
    internal static unsafe void AttachDropDownClosed(ComboBoxHandle* a, ComboOpenEvent* @event) {
        RegisterEventHandler((CWPFEventHandler *) a, (void *) @event, null, null);
        // The slot at offset 28 must already hold a CGLComboBox. If it holds any other control,
        // the as cast gives null and the subscription below throws a NullReferenceException.
        CGLComboBox comboBox = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox;
        // Registration above passes null for the routed event and the delegate, so the only link
        // from the control to native code is this plain CLR event subscription.
        EventHandler eventHandler = new EventHandler(new ComboBoxDropDownEventBinder(a, @event).OnEvent);
        comboBox.DropDownClosed += eventHandler;
    }

    /// <summary>
    /// The dialog overload finds the combo box by its Name in the dialog's element tree. The event
    /// is registered on the dialog's handler block at offset 152, not on a control handle.
    /// </summary>
    internal static unsafe void AttachDropDownClosed(NativeString* name, CWPFDialog* dialog, ComboEvent* @event) {
        RegisterEventHandler((CWPFEventHandler *) ((nint) dialog + 152), (void *) @event, null, null);
        // If no element has this name, or the element found is not a CGLComboBox, comboBox is null
        // and the next line throws.
        CGLComboBox comboBox = FindNodeByName((CWPFWndBase *)dialog, name) as CGLComboBox;
        EventHandler eventHandler = new EventHandler(new DropDownEventBinder(@event).OnEvent);
        comboBox.DropDownClosed += eventHandler;
    }

    /// <summary>
    /// This mirrors the ComboEvent close overload, but subscribes to DropDownOpened.
    /// </summary>
    internal static unsafe void AttachDropDownOpened(ComboBoxHandle* a, ComboEvent* @event) {
        RegisterEventHandler((CWPFEventHandler *) a, (void *) @event, null, null);
        CGLComboBox comboBox = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox;
        EventHandler eventHandler = new EventHandler(new DropDownEventBinder(@event).OnEvent);
        comboBox.DropDownOpened += eventHandler;
    }

    /// <summary>
    /// This is the same as the ComboOpenEvent close overload except for the event it subscribes to,
    /// so the two stay paired for open and close.
    /// </summary>
    internal static unsafe void AttachDropDownOpened(ComboBoxHandle* a, ComboOpenEvent* @event) {
        RegisterEventHandler((CWPFEventHandler *) a, (void *) @event, null, null);
        CGLComboBox comboBox = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox;
        EventHandler eventHandler = new EventHandler(new ComboBoxDropDownEventBinder(a, @event).OnEvent);
        comboBox.DropDownOpened += eventHandler;
    }

    /// <summary>
    /// The event is registered on the dialog at offset 152 before the lookup by name. A failed
    /// lookup therefore throws only after registration has already happened.
    /// </summary>
    internal static unsafe void AttachDropDownOpened(NativeString* name, CWPFDialog* dialog, ComboEvent* @event) {
        RegisterEventHandler((CWPFEventHandler *) ((nint) dialog + 152), (void *) @event, null, null);
        CGLComboBox comboBox = FindNodeByName((CWPFWndBase *)dialog, name) as CGLComboBox;
        EventHandler eventHandler = new EventHandler(new DropDownEventBinder(@event).OnEvent);
        comboBox.DropDownOpened += eventHandler;
    }

    /// <summary>
    /// The combo box control computes the selection start itself. This method only forwards the
    /// call to the control in the handle's slot.
    /// </summary>
    internal static unsafe int GetSelectionStart(ComboBoxHandle* a) {
        return (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox).GetSelectionStart();
    }

    internal static unsafe void SetSelectionStart(ComboBoxHandle* a, int value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox).SetSelectionStart(value);
    }

    internal static unsafe int GetSelectionLength(ComboBoxHandle* a) {
        return (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox).GetSelectionLength();
    }

    internal static unsafe void SetSelectionLength(ComboBoxHandle* a, int value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox).SetSelectionLength(value);
    }

    /// <summary>
    /// The text is copied out of the native string into a managed string, so later changes to the
    /// native buffer do not reach the control.
    /// </summary>
    internal static unsafe void SetSelectedText(ComboBoxHandle* a, NativeString* value) {
        CGLComboBox comboBox = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        comboBox.SetSelectedText(text);
    }

    /// <summary>
    /// This forwards to the control's own Clear method, so what gets cleared depends on
    /// CGLComboBox.
    /// </summary>
    internal static unsafe void ClearItems(ComboBoxHandle* a) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox).Clear();
    }

    /// <summary>
    /// Each item is wrapped in a ComboBoxItem. This lets SetComboBoxItemText find it later through
    /// its ComboBoxItem cast.
    /// </summary>
    internal static unsafe void AddComboBoxItem(ComboBoxHandle* a, NativeString* text) {
        ComboBoxItem comboBoxItem = new ComboBoxItem();
        comboBoxItem.Content = GetCachedString(new string(GetNativeStringChars((NativeString2 *) text)));
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox).Items.Add(comboBoxItem);
    }

    /// <summary>
    /// index must be a valid position in Items. An item that is not a ComboBoxItem, such as a bare
    /// string added some other way, gives null and the text is silently left unchanged.
    /// </summary>
    internal static unsafe void SetComboBoxItemText(ComboBoxHandle* a, int index, NativeString* text) {
        ComboBoxItem comboBoxItem = (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLComboBox).Items[index] as ComboBoxItem;
        if (comboBoxItem != null) {
            comboBoxItem.Content = GetCachedString(new string(GetNativeStringChars((NativeString2 *) text)));
        }
    }

    /// <summary>
    /// The Create methods share this sequence. The window pointer is stored at offset 36, the new
    /// control goes into the slot at offset 28, it is named from the native string at offset 24,
    /// and the byte at offset 40 is set to 1. The unconditional true tells native code the control
    /// exists.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateImage(ImageHandle* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        ImageHandle* elementSlot = (ImageHandle *) ((nint) a + 28);
        // The control must be stored before the next line, because the name is applied by reading
        // the slot back rather than through a local variable.
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGImage());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        return true;
    }

    /// <summary>
    /// This overload is chosen by handle type. ImageHandle, ButtonHandle, ExtButtonHandle and
    /// CWPFCGToggleButton each have their own SetImage that assigns Image on a different control
    /// class.
    /// </summary>
    internal static unsafe void SetImage(ImageHandle* a, NativeString* value) {
        CGImage imageControl = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGImage;
        String image = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        imageControl.Image = image;
    }

    internal static unsafe void SetModule(ImageHandle* a, NativeString* value) {
        CGImage imageControl = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGImage;
        String module = GetCachedString(new string(Module1.GetNativeStringChars((NativeString2 *) value)));
        imageControl.Module = module;
    }

    /// <summary>
    /// StretchKind is converted to System.Windows.Media.Stretch by numeric value alone, so the
    /// native enum's numbering decides which WPF mode applies.
    /// </summary>
    internal static unsafe void SetStretch(ImageHandle* a, StretchKind value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGImage).Stretch = (Stretch)value;
    }

    /// <summary>
    /// Besides the shared steps, CreateButton reads two optional Int32 fields. Offset 48 gives the
    /// button class and offset 52 gives the orientation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateButton(ButtonHandle* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        ButtonHandle* elementSlot = (ButtonHandle *) ((nint) a + 28);
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGButton());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        // Zero means not set, so the control keeps its default ButtonClass. For example, a stored
        // 2 is cast to CGButtonClass value 2.
        if (*(Int32 *) ((nint) a + 48) != 0) {
            (netFrameworkElement_get((NativeControlRef *) elementSlot) as CGButton).ButtonClass = (allebex.CGButtonClass) (*(Int32 *) ((nint) a + 48));
        }
        // The orientation is likewise applied only when nonzero. A nonzero value is cast straight
        // to System.Windows.Controls.Orientation.
        if (*(Int32 *) ((nint) a + 52) != 0) {
            (netFrameworkElement_get((NativeControlRef *) elementSlot) as CGButton).Orientation = (Orientation) (*(Int32 *) ((nint) a + 52));
        }
        return true;
    }

    /// <summary>
    /// ButtonClass is converted to allebex.CGButtonClass by numeric value, the same conversion
    /// CreateButton applies to offset 48.
    /// </summary>
    internal static unsafe void SetButtonClass(ButtonHandle* a, ButtonClass value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton).ButtonClass = (allebex.CGButtonClass)value;
    }

    internal static unsafe void SetText(ButtonHandle* a, NativeString* value) {
        CGButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        button.Text = text;
    }

    internal static unsafe void SetText2(ButtonHandle* a, NativeString* value) {
        CGButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        button.Text2 = text;
    }

    internal static unsafe void SetImage(ButtonHandle* a, NativeString* value) {
        CGButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        button.Image = text;
    }

    internal static unsafe void SetModule(ButtonHandle* a, NativeString* value) {
        CGButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        button.Module = text;
    }

    /// <summary>
    /// OrientationKind is mapped to WPF Orientation by numeric value, with no range check.
    /// </summary>
    internal static unsafe void SetOrientation(ButtonHandle* a, OrientationKind value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton).Orientation = (Orientation)value;
    }

    /// <summary>
    /// BlinkModeKind becomes CGBlinkMode through a direct numeric cast.
    /// </summary>
    internal static unsafe void SetBlinkMode(ButtonHandle* a, BlinkModeKind value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton).BlinkMode = (CGBlinkMode)value;
    }

    /// <summary>
    /// The image size is always square. A value of 16 becomes Size(16, 16), applied through
    /// CGButtonContent's static setter on the button.
    /// </summary>
    internal static unsafe void SetImageSize(ButtonHandle* a, double value) {
        CGButtonContent.SetImageSize(netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton, new System.Windows.Size(value, value));
    }

    /// <summary>
    /// CreateSolidColorBrush turns the packed 32-bit color into the brush, and it replaces any
    /// background set before.
    /// </summary>
    internal static unsafe void SetBackground(ButtonHandle* a, UInt32 value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGButton).Background = CreateSolidColorBrush(value);
    }

    /// <summary>
    /// The extended button reads no optional fields after the shared create steps, unlike
    /// CreateButton and CreateToggleButton.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateExtButton(ExtButtonHandle* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        ExtButtonHandle* elementSlot = (ExtButtonHandle *) ((nint) a + 28);
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGXButton());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        return true;
    }

    internal static unsafe void SetText(ExtButtonHandle* a, NativeString* value) {
        CGXButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGXButton;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        button.Text = text;
    }

    internal static unsafe void SetImage(ExtButtonHandle* a, NativeString* value) {
        CGXButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGXButton;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        button.Image = text;
    }

    internal static unsafe void SetModule(ExtButtonHandle* a, NativeString* value) {
        CGXButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGXButton;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        button.Module = text;
    }

    /// <summary>
    /// The delegate is built before registration because RegisterEventHandler receives the same
    /// routed event and delegate that AddHandler attaches next.
    /// </summary>
    internal static unsafe void AttachClick(ExtButtonHandle* a, NativeRoutedEventSource* @event) {
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        // Registration happens before the control lookup. If offset 28 does not hold a CGXButton,
        // the handler is registered but never attached, and AddHandler throws.
        RegisterEventHandler((CWPFEventHandler *) a, (void *) @event, ButtonBase.ClickEvent, routedEventHandler);
        CGXButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGXButton;
        RoutedEvent clickEvent = ButtonBase.ClickEvent;
        button.AddHandler(clickEvent, routedEventHandler);
    }

    /// <summary>
    /// This is the same as the routed-source overload, but ButtonEventBinder also receives the
    /// handle.
    /// </summary>
    internal static unsafe void AttachClick(ExtButtonHandle* a, ButtonEvent* @event) {
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new ButtonEventBinder(a, @event).OnEvent);
        RegisterEventHandler((CWPFEventHandler *) a, (void *) @event, ButtonBase.ClickEvent, routedEventHandler);
        CGXButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGXButton;
        RoutedEvent clickEvent = ButtonBase.ClickEvent;
        button.AddHandler(clickEvent, routedEventHandler);
    }

    /// <summary>
    /// In the dialog variant the button is looked up first, so it can be passed as an extra
    /// argument to RegisterEventHandler along with the routed event and delegate.
    /// </summary>
    internal static unsafe void AttachClick(NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event) {
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        // The lookup is by name within the dialog. A missing name or an element of another type
        // leaves button null, and AddHandler throws.
        CGXButton button = FindNodeByName((CWPFWndBase *)dialog, name) as CGXButton;
        RegisterEventHandler((CWPFEventHandler *) ((nint) dialog + 152), (void *) @event, ButtonBase.ClickEvent, routedEventHandler, button);
        RoutedEvent clickEvent = ButtonBase.ClickEvent;
        button.AddHandler(clickEvent, routedEventHandler);
    }

    /// <summary>
    /// This subscribes to the control's own CGXButtonClicked event instead of the routed
    /// ButtonBase.ClickEvent, so registration passes null for both the event and the delegate.
    /// </summary>
    internal static unsafe void AttachExtButtonClicked(ExtButtonHandle* a, NativeRoutedEventSource* @event) {
        RegisterEventHandler((CWPFEventHandler *) a, (void *) @event, null, null);
        CGXButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGXButton;
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        button.CGXButtonClicked += routedEventHandler;
    }

    internal static unsafe void AttachExtButtonClicked(ExtButtonHandle* a, ButtonEvent* @event) {
        RegisterEventHandler((CWPFEventHandler *) a, (void *) @event, null, null);
        CGXButton button = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGXButton;
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new ButtonEventBinder(a, @event).OnEvent);
        button.CGXButtonClicked += routedEventHandler;
    }

    /// <summary>
    /// The event is registered on the dialog's block at offset 152 before the name lookup, unlike
    /// the dialog variant of AttachClick.
    /// </summary>
    internal static unsafe void AttachExtButtonClicked(NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event) {
        RegisterEventHandler((CWPFEventHandler *) ((nint) dialog + 152), (void *) @event, null, null);
        CGXButton button = FindNodeByName((CWPFWndBase *)dialog, name) as CGXButton;
        RoutedEventHandler routedEventHandler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
        button.CGXButtonClicked += routedEventHandler;
    }

    /// <summary>
    /// Toggle buttons read only the optional button class at offset 48. As in CreateButton, zero
    /// keeps the default.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateToggleButton(CWPFCGToggleButton* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        CWPFCGToggleButton* elementSlot = (CWPFCGToggleButton *) ((nint) a + 28);
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGToggleButton());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        if (*(Int32 *) ((nint) a + 48) != 0) {
            (netFrameworkElement_get((NativeControlRef *) elementSlot) as CGToggleButton).ButtonClass = (allebex.CGButtonClass) (*(Int32 *) ((nint) a + 48));
        }
        return true;
    }

    internal static unsafe void SetImage(CWPFCGToggleButton* a, NativeString* value) {
        CGToggleButton toggleButton = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleButton;
        String image = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        toggleButton.Image = image;
    }

    internal static unsafe void SetModule(CWPFCGToggleButton* a, NativeString* value) {
        CGToggleButton toggleButton = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleButton;
        String module = GetCachedString(new string(GetNativeStringChars((NativeString2 *) value)));
        toggleButton.Module = module;
    }

    /// <summary>
    /// The comparison is on bool?, so an indeterminate (null) state counts as different from both
    /// true and false. IsChecked is written only when the value actually changes, which avoids
    /// raising the control's change events for a value it already has.
    /// </summary>
    internal static unsafe void SetChecked(CWPFCGToggleButton* a, [MarshalAs(UnmanagedType.U1)]  bool value) {
        if (value != IsToggleButtonChecked(a)) {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleButton).IsChecked = value;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateCheckBox(CheckBoxHandle* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        CheckBoxHandle* elementSlot = (CheckBoxHandle *) ((nint) a + 28);
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGCheckBox());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        CheckBoxHandle* content = (CheckBoxHandle *) ((nint) a + 44);
        // The content string at offset 44 is applied only when IsNativeStringEmpty reports it as not set to be
        // skipped. Otherwise the check box keeps its default content.
        if (!Module1.IsNativeStringEmpty((NativeString2 *) content)) {
            (netFrameworkElement_get((NativeControlRef *) elementSlot) as CGCheckBox).Content = GetCachedString(new string(Module1.GetNativeStringChars((NativeString2 *) content)));
        }
        return true;
    }

    /// <summary>
    /// This is the same guarded write as the toggle button overload. IsToggleButtonChecked reads
    /// the slot as a ToggleButton, so this check box control must cast to ToggleButton as well as
    /// to CGCheckBox.
    /// </summary>
    internal static unsafe void SetChecked(CheckBoxHandle* a, [MarshalAs(UnmanagedType.U1)]  bool value) {
        if (value != IsToggleButtonChecked(a)) {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGCheckBox).IsChecked = value;
        }
    }

    /// <summary>
    /// This returns true only when IsChecked is null. A checked or unchecked box returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIndeterminate(CheckBoxHandle* a) {
        return (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGCheckBox).IsChecked == null;
    }

    /// <summary>
    /// Clearing the indeterminate state always writes false. A box that was checked therefore ends
    /// up unchecked, not left as it was.
    /// </summary>
    internal static unsafe void SetIndeterminate(CheckBoxHandle* a, [MarshalAs(UnmanagedType.U1)]  bool value) {
        if (value) {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGCheckBox).IsChecked = null;
        } else {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGCheckBox).IsChecked = false;
        }
    }

    /// <summary>
    /// Only the control's IsButtonRight property changes. How the layout responds is up to
    /// CGCheckBox.
    /// </summary>
    internal static unsafe void SetButtonRight(CheckBoxHandle* a, [MarshalAs(UnmanagedType.U1)]  bool value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGCheckBox).IsButtonRight = value;
    }

    /// <summary>
    /// Like the other SetChecked overloads, this compares with the nullable state before writing.
    /// Setting true on an indeterminate switch writes true, because true != null.
    /// </summary>
    internal static unsafe void SetChecked(ToggleSwitchHandle* a, [MarshalAs(UnmanagedType.U1)]  bool value) {
        if (value != IsToggleButtonChecked(a)) {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsChecked = value;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIndeterminate(ToggleSwitchHandle* a) {
        return (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsChecked == null;
    }

    /// <summary>
    /// Passing false always results in unchecked (false), even when the switch was checked before.
    /// </summary>
    internal static unsafe void SetIndeterminate(ToggleSwitchHandle* a, [MarshalAs(UnmanagedType.U1)]  bool value) {
        if (value) {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsChecked = null;
        } else {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsChecked = false;
        }
    }

    /// <summary>
    /// The three kinds map to three states: Checked gives true, Indeterminate gives null, and any
    /// other value, including unknown numbers, gives false.
    /// </summary>
    internal static unsafe void SetState(ToggleSwitchHandle* a, ToggleButtonStateKind value) {
        if (value == ToggleButtonStateKind.CGToggleButtonState_Checked) {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsChecked = true;
        } else if (value == ToggleButtonStateKind.CGToggleButtonState_Indeterminate) {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsChecked = null;
        } else {
            (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsChecked = false;
        }
    }

    /// <summary>
    /// This reads the switch's IsThreeState, which governs whether user clicks can reach the null
    /// state. Code can still set null directly through SetIndeterminate or SetState.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsThreeState(ToggleSwitchHandle* a) {
        return (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsThreeState;
    }

    internal static unsafe void SetThreeState(ToggleSwitchHandle* a, [MarshalAs(UnmanagedType.U1)]  bool value) {
        (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGToggleSwitch).IsThreeState = value;
    }

    /// <summary>
    /// The header string at offset 60 is optional, by the same IsNativeStringEmpty test as the check box content.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateToolBar(ToolBarHandle* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        ToolBarHandle* elementSlot = (ToolBarHandle *) ((nint) a + 28);
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGToolBar());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        ToolBarHandle* header = (ToolBarHandle *) ((nint) a + 60);
        if (!Module1.IsNativeStringEmpty((NativeString2 *) header)) {
            (netFrameworkElement_get((NativeControlRef *) elementSlot) as CGToolBar).Header = GetCachedString(new string(Module1.GetNativeStringChars((NativeString2 *) header)));
        }
        // With Continue, Tab moves through the toolbar's children in turn and then leaves the
        // toolbar at either end, instead of cycling inside it or skipping it.
        KeyboardNavigation.SetTabNavigation(netFrameworkElement_get((NativeControlRef *) elementSlot), KeyboardNavigationMode.Continue);
        return true;
    }

    /// <summary>
    /// Native AddItem runs first, and the child's alignment is adjusted only afterwards. The
    /// child's own slot at offset 28 may be empty, which is why it is checked for null.
    /// </summary>
    internal static unsafe void AddToolBarItem(ToolBarHandle* a, CWPFFrameworkElement* el) {
        Module1.AddItem((CWPFItemsControl *) a, el);
        FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef *) ((nint) el + 28));
        if (frameworkElement != null) {
            // Stretch makes each added child fill the toolbar's height.
            frameworkElement.VerticalAlignment = VerticalAlignment.Stretch;
        }
    }

    /// <summary>
    /// The slider's range comes from two doubles at offsets 48 and 56, read after the shared create
    /// steps.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateSlider(SliderHandle* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        SliderHandle* elementSlot = (SliderHandle *) ((nint) a + 28);
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGSlider());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        CGSlider slider = netFrameworkElement_get((NativeControlRef *) elementSlot) as CGSlider;
        // Minimum is assigned before Maximum. RangeBase coerces Maximum to be at least Minimum, so
        // stored values 0 and 100 give a range of 0 to 100, while 10 and 5 leave Maximum coerced
        // to 10.
        slider.Minimum = *(double *) ((nint) a + 48);
        slider.Maximum = *(double *) ((nint) a + 56);
        return true;
    }

    /// <summary>
    /// The list box optionally takes a label from offset 60. The other create steps match the rest
    /// of this file.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateListBox(ListBoxHandle* a, CWPFWndBase* wnd) {
        *(Int32 *) ((nint) a + 36) = (Int32)wnd;
        ListBoxHandle* elementSlot = (ListBoxHandle *) ((nint) a + 28);
        netFrameworkElement_set((NativeControlRef *) elementSlot, new CGLListBox());
        netFrameworkElement_get((NativeControlRef *) elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2 *) ((nint) a + 24))));
        *(sbyte *) ((nint) a + 40) = 1;
        // The label at offset 60 is optional, by the same IsNativeStringEmpty test.
        ListBoxHandle* label = (ListBoxHandle *) ((nint) a + 60);
        if (!Module1.IsNativeStringEmpty((NativeString2 *) label)) {
            (netFrameworkElement_get((NativeControlRef *) elementSlot) as CGLListBox).LabelText = GetCachedString(new string(Module1.GetNativeStringChars((NativeString2 *) label)));
        }
        return true;
    }

    /// <summary>
    /// The slot at offset 56 always receives the matrix pointer as 32 bits, including zero when the
    /// binding is cleared, so it tracks the current data source.
    /// </summary>
    internal static unsafe void SetDataSource(ListBoxHandle* a, CWPFMatrixBase* matrix, int col) {
        if (matrix == null) {
            // A null matrix removes the ItemsSource binding and leaves DisplayMemberPath as it
            // was.
            BindingOperations.ClearBinding(netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)), ItemsControl.ItemsSourceProperty);
        } else {
            Binding binding = new Binding();
            // The binding has no Path, so ItemsSource is the rows object returned by GetRowsRef.
            binding.Source = Module1.GetRowsRef(matrix);
            netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)).SetBinding(ItemsControl.ItemsSourceProperty, binding);
            // A negative col leaves DisplayMemberPath unchanged. Otherwise the column number
            // itself becomes the path: col 2 gives "2", which names a property on each row.
            if (col >= 0) {
                (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLListBox).DisplayMemberPath = Convert.ToString(col);
            }
        }
        *(Int32 *) ((nint) a + 56) = (Int32)matrix;
    }

    /// <summary>
    /// Grouping works on the default collection view of the current ItemsSource. SetDataSource must
    /// therefore run first, or there is no view and the call does nothing.
    /// </summary>
    internal static unsafe void SetGroupColumn(ListBoxHandle* a, int col, [MarshalAs(UnmanagedType.U1)]  bool left) {
        ItemsControl itemsControl = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as ItemsControl;
        // GetDefaultView returns null for a null source. The check below makes the method return
        // quietly in that case.
        ICollectionView collectionView = CollectionViewSource.GetDefaultView(itemsControl.ItemsSource);
        if (collectionView != null) {
            // The group descriptions are cleared first, so only one grouping column is ever
            // active. Column 3 groups by the property path "3".
            collectionView.GroupDescriptions.Clear();
            collectionView.GroupDescriptions.Add(new PropertyGroupDescription(Convert.ToString(col)));
            // A group style is added only while none exists. A later call with a different left
            // value keeps the style chosen first.
            if (itemsControl.GroupStyle.Count == 0) {
                String text;
                if (left) {
                    text = "CGGroupStyleLeft";
                } else {
                    text = "CGGroupStyle";
                }
                // The style is looked up by resource key from the control upward. If neither key
                // resolves to a GroupStyle, the items are grouped without a style.
                GroupStyle groupStyle = itemsControl.TryFindResource(text) as GroupStyle;
                if (groupStyle != null) {
                    itemsControl.GroupStyle.Add(groupStyle);
                }
            }
        }
    }

    /// <summary>
    /// The foreground uses BindCGColorToColumn, while the background below uses
    /// BindCGListBoxColorToColumn. Both target ListBoxItem containers for the given column.
    /// </summary>
    internal static unsafe void SetForegroundColumn(ListBoxHandle* a, int col) {
        FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28));
        Module1.BindCGColorToColumn(Control.ForegroundProperty, col, frameworkElement, typeof(ListBoxItem));
    }

    internal static unsafe void SetBackgroundColumn(ListBoxHandle* a, int col) {
        FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28));
        BindCGListBoxColorToColumn(Control.BackgroundProperty, col, frameworkElement, typeof(ListBoxItem));
    }

    /// <summary>
    /// Lines are added as plain strings, not ComboBoxItem wrappers. Adding to Items directly
    /// requires that no ItemsSource binding is active.
    /// </summary>
    internal static unsafe void AddLine(ListBoxHandle* a, NativeString* line) {
        ItemCollection items = ((netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as CGLListBox) as ItemsControl).Items;
        String text = GetCachedString(new string(GetNativeStringChars((NativeString2 *) line)));
        items.Add(text);
    }

    /// <summary>
    /// The current selection is cleared first, so the vector replaces the selection rather than
    /// adding to it.
    /// </summary>
    internal static unsafe void SetSelectedIndices(ListBoxHandle* a, std.IntVectorBase* vec) {
        ListBox listBox = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as ListBox;
        listBox.SelectedItems.Clear();
        // The vector is read as a begin pointer at offset 0 and an end pointer at offset 4, each
        // 32 bits wide. Each index must be valid for Items.
        Int32* current = *(Int32 **) vec;
        Int32* end = *(Int32 **) ((nint) vec + 4);
        // The loop runs only for a non-empty vector. Each step advances 4 bytes, one Int32, so
        // three stored indices give three passes before current reaches end.
        if (current != end) {
            do {
                Int32 index = *current;
                listBox.SelectedItems.Add(listBox.Items[index]);
                current = (Int32 *) ((nint) current + 4);
            } while (current != end);
        }
    }

    /// <summary>
    /// A negative index, such as one meaning no selection, does nothing. Non-negative indexes must
    /// be within Items.
    /// </summary>
    internal static unsafe void ScrollIntoView(ListBoxHandle* a, int index) {
        if (index >= 0) {
            ListBox listBox = netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as ListBox;
            listBox.ScrollIntoView(listBox.Items[index]);
        }
    }

    /// <summary>
    /// The scrolling itself happens in CGHelper.ScrollToTop, which receives the list box from the
    /// handle's slot.
    /// </summary>
    internal static unsafe void ScrollToTop(ListBoxHandle* a) {
        CGHelper.ScrollToTop(netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as ListBox);
    }

    /// <summary>
    /// A null (indeterminate) state differs from both true and false.
    /// </summary>
    internal static unsafe bool? IsToggleButtonChecked(void* a) {
        // Taking a void pointer lets toggle buttons, check boxes and toggle switches share this
        // read. The only requirement is that the element at offset 28 casts to ToggleButton.
        return (netFrameworkElement_get((NativeControlRef *) ((nint) a + 28)) as ToggleButton).IsChecked;
    }

    /// <summary>
    /// AddItem is implemented natively in cgwpfcpp.dll under the CWPFItemsControl_AddItem export,
    /// with the cdecl calling convention. AddToolBarItem uses it to insert children.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CWPFItemsControl_AddItem", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void AddItem(CWPFItemsControl* a, CWPFFrameworkElement* el);
}
