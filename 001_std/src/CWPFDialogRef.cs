/*
 * Connects a native dialog to a WPF Window. It styles the window, gives it a native owner before
 * showing it, passes the window's lifetime events to the owner through Module1, and records which
 * input elements the user edits. PrepareShow subscribes the lifetime, key and focus handlers, and
 * OnSourceInitialized adds the edit-tracking handlers after the native side has initialised.
 * DoChanged fills m_Changed and notifies the owner, and NoChanges and IsEnding let native code
 * query that state. m_Window is not set by the constructor and must be assigned before DoShow or
 * DoShowDialog.
 */
using System;
using System.Windows;

internal partial class CWPFDialogRef : WndRef
{
    public Window m_Window;
    /// <summary>
    /// Elements counted as edited. DoChanged adds to it, and because it is a set, an element edited
    /// many times is kept as one entry.
    /// </summary>
    public readonly System.Collections.Generic.HashSet<object> m_Changed;
    /// <summary>
    /// The native dialog, stored as given and passed to every Module1 callback made by this class.
    /// </summary>
    private unsafe CWPFDialog* m_Owner;
    private unsafe CWPFFrameworkElement* m_Focus;
    private bool m_IsInitialized;
    /// <summary>
    /// Set only around the native initialise call, so OnContentRendered can tell it is being raised
    /// from inside that call.
    /// </summary>
    private bool m_InOnSourceInitialized;
    private bool m_PostponeOnContentRendered;
    private System.Windows.Interop.HwndSourceHook m_Hook;

    public unsafe CWPFDialogRef(CWPFDialog* owner)
    {
        m_Owner = owner;
        m_Changed = new System.Collections.Generic.HashSet<object>();
    }

    private void ReleaseManaged()
    {
    }

    /// <summary>
    /// The native dialog initialises itself on its window. A content rendering reported meanwhile
    /// is passed on once that is done.
    /// </summary>
    private unsafe void OnSourceInitialized(object sender, EventArgs e)
    {
        m_InOnSourceInitialized = true;
        Module1.CWPFDialog_OnSourceInitialized(m_Owner, (global::WindowHandle*)new System.Windows.Interop.WindowInteropHelper(m_Window).Handle);
        m_InOnSourceInitialized = false;
        // Edits and touches are followed once per window, from when the native dialog has
        // initialised, so what it sets up meanwhile does not count as an edit.
        if (!m_IsInitialized)
        {
            AddEventHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, new System.Windows.Controls.TextChangedEventHandler(OnTextChanged));
            AddEventHandler(System.Windows.Controls.PasswordBox.PasswordChangedEvent, new System.Windows.RoutedEventHandler(OnPasswordChanged));
            AddEventHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new System.Windows.Controls.SelectionChangedEventHandler(OnSelectionChanged));
            AddEventHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(OnClick));
            AddEventHandler(System.Windows.UIElement.TouchUpEvent, new System.EventHandler<System.Windows.Input.TouchEventArgs>(OnTouchUp));
            AddEventHandler(System.Windows.UIElement.StylusUpEvent, new System.Windows.Input.StylusEventHandler(OnStylusUp));
        }
        m_IsInitialized = true;
        // A rendering postponed during the native call is replayed here with the same sender and
        // args, after m_IsInitialized has been set.
        if (m_PostponeOnContentRendered)
        {
            m_PostponeOnContentRendered = false;
            OnContentRendered(sender, e);
        }
    }

    private unsafe void OnContentRendered(object sender, EventArgs e)
    {
        // While the native initialise call runs, only a flag is set, so the native dialog never
        // receives a rendering report before its initialisation has returned.
        if (m_InOnSourceInitialized)
        {
            m_PostponeOnContentRendered = true;
            return;
        }
        Module1.CWPFDialog_OnContentRendered(m_Owner);
    }

    private unsafe void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // The native dialog decides: a true result cancels closing and the window stays open.
        e.Cancel = Module1.CWPFDialog_OnClosing(m_Owner);
    }

    /// <summary>
    /// The handlers registered on the dialog are removed from the window before the native dialog
    /// learns that it is closed.
    /// </summary>
    private unsafe void OnClosed(object sender, EventArgs e)
    {
        Module1.ReleaseEventHandlers(&m_Owner->_eventHadler, m_Window);
        Module1.CWPFDialog_OnClosed(m_Owner);
    }

    public unsafe bool? DoShowDialog(global::WindowHandle* hWndOwner)
    {
        // Styling, handlers and the owner handle are applied before Show or ShowDialog creates the
        // window, so SourceInitialized is already handled when it fires.
        this.PrepareShow(hWndOwner);
        try
        {
            // ShowDialog blocks until the window closes and returns its DialogResult, which is
            // true, false or null.
            return m_Window.ShowDialog();
        }
        catch (System.Reflection.TargetInvocationException ex)
        {
            // The TargetInvocationException is traced, and its inner exception, not the wrapper,
            // is handed to CGHelper.Rethrow.
            allebex.CGHelper.CGWPFTrace("CWPFDialogRef::DoShowDialog", ex, null);
            allebex.CGHelper.Rethrow(ex.InnerException);
        }
        return default;
    }

    public unsafe void DoShow(global::WindowHandle* hWndOwner)
    {
        this.PrepareShow(hWndOwner);
        // Show returns at once, so the window stays open while the native caller continues.
        m_Window.Show();
    }

    /// <summary>
    /// U1 marshals the result as a one-byte bool for native callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool NoChanges(object @object)
    {
        // The result is true when nothing is recorded, or when the single recorded element is the
        // given object. With m_Changed = {A}, NoChanges(A) is true and NoChanges(B) and
        // NoChanges(null) are false. With an empty set, every argument gives true.
        int count = m_Changed.Count;
        if (count != 0)
        {
            if (@object == null || count != 1 || !m_Changed.Contains(@object))
            {
                return false;
            }
        }
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool IsEnding()
    {
        // A dialog with no window, or whose DialogResult is already set, counts as ending.
        // DoChanged uses the same test to stop counting edits.
        if (m_Window != null)
        {
            return m_Window.DialogResult.HasValue;
        }
        return true;
    }

    public override System.Windows.FrameworkElement GetRoot()
    {
        return m_Window;
    }

    private unsafe void PrepareShow(global::WindowHandle* hWndOwner)
    {
        // TryFindResource returns null for a missing key, so each theme value is applied only if
        // the resources define it.
        var fontFamily = (System.Windows.Media.FontFamily)m_Window.TryFindResource("CGFontFamily");
        if (fontFamily != null)
        {
            // Setting the inherited TextElement and TextBlock properties on the window lets every
            // descendant text pick up the theme font unless it sets its own.
            System.Windows.Documents.TextElement.SetFontFamily(m_Window, fontFamily);
            System.Windows.Controls.TextBlock.SetFontFamily(m_Window, fontFamily);
        }

        // FontWeight is a struct, so the lookup stays an object and is unboxed only after the null
        // check. Casting null straight to FontWeight would throw.
        object fontWeight = m_Window.TryFindResource("CGFontWeight");
        if (fontWeight != null)
        {
            System.Windows.Documents.TextElement.SetFontWeight(m_Window, (System.Windows.FontWeight)fontWeight);
            System.Windows.Controls.TextBlock.SetFontWeight(m_Window, (System.Windows.FontWeight)fontWeight);
        }

        var background = (System.Windows.Media.Brush)m_Window.TryFindResource("CGWindowBackground");
        if (background != null)
        {
            m_Window.Background = background;
        }

        var foreground = (System.Windows.Media.Brush)m_Window.TryFindResource("TextBlock_Normal_Foreground");
        if (foreground != null)
        {
            System.Windows.Documents.TextElement.SetForeground(m_Window, foreground);
            System.Windows.Controls.TextBlock.SetForeground(m_Window, foreground);
        }

        m_Window.SourceInitialized += new System.EventHandler(OnSourceInitialized);
        m_Window.ContentRendered += new System.EventHandler(OnContentRendered);
        m_Window.Closing += new System.ComponentModel.CancelEventHandler(OnClosing);
        m_Window.Closed += new System.EventHandler(OnClosed);
        m_Window.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(OnKeyDown);

        // Focus and access-key handlers are attached at show time, before the native dialog
        // initialises, whereas edit tracking starts only in OnSourceInitialized.
        AddEventHandler(System.Windows.Input.Keyboard.GotKeyboardFocusEvent, new System.Windows.Input.KeyboardFocusChangedEventHandler(OnGotKeyboardFocus));
        AddEventHandler(System.Windows.Input.AccessKeyManager.AccessKeyPressedEvent, new System.Windows.Input.AccessKeyPressedEventHandler(OnAccessKeyPressed));

        var interopHelper = new System.Windows.Interop.WindowInteropHelper(m_Window);
        // The native handle becomes the window's owner, so Windows keeps the dialog above it and
        // hides or destroys the dialog along with it.
        interopHelper.Owner = new IntPtr(hWndOwner);
    }

    private unsafe void DoChanged(System.Object @object)
    {
        // Edits made after DialogResult is set are ignored. So are sources that are not UIElements
        // and elements for which CGWindow.GetIgnoreChanges returns true.
        if (m_Window != null && !m_Window.DialogResult.HasValue)
        {
            var element = @object as System.Windows.UIElement;
            if (element != null && !allebex.CGWindow.GetIgnoreChanges(element))
            {
                m_Changed.Add(@object);
                Module1.OnDialogChanged(m_Owner);
            }
        }
    }

    private unsafe void OnKeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
    {
        // Only a plain Escape press is handled. With Shift, Ctrl or Alt held, the key passes
        // through untouched.
        if (e.IsDown && e.Key == System.Windows.Input.Key.Escape && e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.None)
        {
            var comboBox = e.Source as System.Windows.Controls.ComboBox;
            if (comboBox == null)
            {
                // When the event source is not itself a ComboBox, the nearest ComboBox at or above
                // the focused element is used, for example when focus is in an editable combo
                // box's text part.
                comboBox = allebex.CGHelper.FindAncestorOrSelf<System.Windows.Controls.ComboBox>(System.Windows.Input.Keyboard.FocusedElement as System.Windows.DependencyObject);
            }

            // An open drop-down takes the Escape first, so one press closes the list and a second
            // press cancels the dialog.
            if (comboBox != null && comboBox.IsDropDownOpen)
            {
                comboBox.IsDropDownOpen = false;
            }
            else
            {
                // Otherwise Escape is reported to the native dialog as a click on its Cancel
                // button.
                Module1.OnDialogClick(m_Owner, ButtonClass.IDCANCEL);
            }

            // Marking the key handled stops the window and its controls from also processing this
            // Escape.
            e.Handled = true;
        }
    }

    private void OnTextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        // Text changes raised from a CGPostIt are not counted as an edit of the dialog.
        if ((e.OriginalSource as allebex.CGPostIt) == null)
        {
            DoChanged(e.Source);
        }
    }

    private void OnPasswordChanged(System.Object sender, System.Windows.RoutedEventArgs e)
    {
        DoChanged(e.Source);
    }

    private void OnSelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        // Selection changes raised by data grids, tab controls, or anything logically inside a
        // CGPostIt are not counted as edits.
        if ((e.Source as System.Windows.Controls.DataGrid) == null
            && (e.Source as System.Windows.Controls.TabControl) == null
            && allebex.CGHelper.FindLogicalParent<allebex.CGPostIt>(e.OriginalSource as System.Windows.FrameworkElement) == null)
        {
            DoChanged(e.Source);
        }
    }

    private void OnClick(System.Object sender, System.Windows.RoutedEventArgs e)
    {
        // Of all button clicks, only ToggleButton ones count as edits, which covers check boxes
        // and radio buttons. A plain Button click does not count.
        if ((e.OriginalSource as System.Windows.Controls.Primitives.ToggleButton) != null
            && allebex.CGHelper.FindParent<allebex.CGPostIt>(e.OriginalSource as System.Windows.FrameworkElement) == null)
        {
            DoChanged(e.Source);
        }
    }

    private void OnTouchUp(System.Object sender, System.Windows.Input.TouchEventArgs e)
    {
        var source = e.Source as System.Windows.UIElement;

        this.OnTouchOrStylusUp(source);
    }

    private void OnStylusUp(System.Object sender, System.Windows.Input.StylusEventArgs e)
    {
        var source = e.Source as System.Windows.UIElement;

        this.OnTouchOrStylusUp(source);
    }

    private void OnGotKeyboardFocus(System.Object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
    {
        double scale = Module1.GetScaleFactor();
        // Only a scale factor strictly between 0 and 1 scales the caret, by 1.3 / scale. At 0.5
        // the factor is 2.6, and zero, negative values or values of 1 or more leave the caret
        // alone.
        if (scale < 1d && scale > 0d)
        {
            var element = e.OriginalSource as System.Windows.FrameworkElement;
            if (element != null)
            {
                var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                var args = new object[] { 1.3 / scale };
                var scaleCaret = new Action<System.Windows.FrameworkElement, double>(allebex.CGHelper.ScaleCaret);
                // Background priority runs the scaling after pending work at higher priorities,
                // such as input, layout and rendering, so the focused element is laid out first.
                dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, scaleCaret, element, args);
            }
        }
    }

    private void OnAccessKeyPressed(System.Object sender, System.Windows.Input.AccessKeyPressedEventArgs e)
    {
        // Without Alt held, an access-key press is swallowed. Clearing Target and marking it
        // handled keeps a plain letter, such as S in a dialog with a _Save button, from triggering
        // that control.
        if ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == 0)
        {
            e.Target = null;
            e.Handled = true;
        }
    }

    private void OnTouchOrStylusUp(System.Windows.UIElement src)
    {
        // Lifting a finger or stylus on a text box asks a CGWindow to show its keyboard. Other
        // windows and other elements are ignored.
        if (src != null && allebex.CGHelper.IsTextBox(src))
        {
            var window = m_Window as allebex.CGWindow;
            if (window != null)
            {
                window.ShowKeyboard(true);
            }
        }
    }

    private unsafe void AddEventHandler(System.Windows.RoutedEvent routedevent, Delegate @delegate)
    {
        // The handler is first registered with the native owner through
        // Module1.RegisterEventHandler and then attached to the window, so both m_Owner and
        // m_Window must be set.
        Module1.RegisterEventHandler((CWPFEventHandler*)((byte*)m_Owner + 152), null, routedevent, @delegate);
        m_Window.AddHandler(routedevent, @delegate);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The finally block makes base disposal run even if ReleaseManaged throws.
            try
            {
                ReleaseManaged();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}
