/*
 * Holds a WPF HwndSource, a ScrollViewer and a root FrameworkElement, and supplies TextBox
 * handlers that block typed or pasted text when Module1.IsAnsiRepresentable rejects it against the
 * box's current text. GetRoot returns the content element, and Dispose follows the standard
 * disposing pattern.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Data;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Runtime.InteropServices;

class WndRef : IDisposable
{
    public HwndSource m_HwndSource;
    public ScrollViewer m_ScrollViewer;
    public FrameworkElement m_Content;

    public WndRef() { }

    void ReleaseResources() { }

    public void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        TextBox textBox = sender as TextBox;
        string currentText = textBox.Text;
        // A false result marks the event handled, so the typed characters never reach the TextBox.
        if (!Module1.IsAnsiRepresentable(textBox, currentText, e.Text))
        {
            e.Handled = true;
        }
        GC.KeepAlive(this);
    }

    public void OnPasting(object sender, DataObjectPastingEventArgs e)
    {
        TextBox textBox = sender as TextBox;
        string pastedText;
        Type dataType;
        string currentText = textBox.Text;
        IDataObject dataObject = e.DataObject;
        dataType = typeof(string);
        // The pasted data is read as a string; data that is not a string reaches the check as
        // null.
        pastedText = dataObject.GetData(dataType) as string;
        if (!Module1.IsAnsiRepresentable(textBox, currentText, pastedText))
        {
            // Cancelling the command stops the paste itself, and Handled keeps later handlers from
            // acting on it.
            e.CancelCommand();
            e.Handled = true;
        }
        GC.KeepAlive(this);
    }

    public virtual FrameworkElement GetRoot()
    {
        return m_Content;
    }

    protected virtual void Dispose(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
    )
    {
        // ReleaseResources runs only on an explicit Dispose call, not from a finalizer path.
        if (disposing)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
