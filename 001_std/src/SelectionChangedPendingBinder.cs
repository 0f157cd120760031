/*
 * Defers selection-change notifications. OnEvent queues the native dispatch on the current
 * dispatcher at CGHelper.CGDispatcherPriority instead of calling it at once, and keeps the queued
 * operation in m_PendingOperation from CWPFPendingOperationRef. CancelPendingOperation runs before
 * each new operation is stored. The tab variant follows the same path with a tab-control sink.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

internal class SelectionChangedPendingBinder : CWPFPendingOperationRef
{
    private unsafe NativePendingEvent* m_Event;

    public unsafe SelectionChangedPendingBinder(NativePendingEvent* @event)
    {
        m_Event = @event;
    }

    public void OnEvent(object sender, SelectionChangedEventArgs args)
    {
        // SelectionChanged bubbles, so a change from a nested selector, such as a combo box inside
        // a list item, arrives with another source. Only changes whose source or original source
        // is the sender itself are queued.
        if (sender == args.Source || sender == args.OriginalSource)
        {
            CancelPendingOperation();
            var dispatcher = Dispatcher.CurrentDispatcher;
            // BeginInvoke passes the sender as the first argument and this array as the rest,
            // matching InvokeOnEvent(sender, args).
            var arguments = new object[] { args };
            var invoke = new Action<object, SelectionChangedEventArgs>(InvokeOnEvent);
            DispatcherPriority priority = allebex.CGHelper.CGDispatcherPriority;
            m_PendingOperation = dispatcher.BeginInvoke(priority, invoke, sender, arguments);
        }
    }

    private unsafe void InvokeOnEvent(object sender, SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            base.Dispose(true);
        }
        else
        {
            base.Dispose(false);
        }
    }
}

internal class TabSelectionChangedPendingBinder : CWPFPendingOperationRef
{
    private unsafe CWPFCGTabControl* m_Element;
    private unsafe NativeTabControlEvent* m_Event;

    public unsafe TabSelectionChangedPendingBinder(CWPFCGTabControl* element, NativeTabControlEvent* @event)
    {
        m_Element = element;
        m_Event = @event;
    }

    public void OnEvent(object sender, SelectionChangedEventArgs args)
    {
        if (sender == args.Source || sender == args.OriginalSource)
        {
            CancelPendingOperation();
            var dispatcher = Dispatcher.CurrentDispatcher;
            var arguments = new object[] { args };
            var invoke = new Action<object, SelectionChangedEventArgs>(InvokeOnEvent);
            DispatcherPriority priority = allebex.CGHelper.CGDispatcherPriority;
            m_PendingOperation = dispatcher.BeginInvoke(priority, invoke, sender, arguments);
        }
    }

    private unsafe void InvokeOnEvent(object sender, SelectionChangedEventArgs args)
    {
        Module1.DispatchEvent(m_Event, args);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            base.Dispose(true);
        }
        else
        {
            base.Dispose(false);
        }
    }
}
