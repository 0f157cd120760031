using System;
using System.Windows;
using System.Windows.Controls;
using system=System;

/// <summary>
/// Holds a pending dispatcher operation that can be cancelled.
/// </summary>
internal class CWPFPendingOperationRef : system.IDisposable
{
    protected System.Windows.Threading.DispatcherOperation m_PendingOperation;

    public CWPFPendingOperationRef()
    {
        m_PendingOperation = null;
    }

    /// <summary>
    /// Cancel the pending operation
    /// </summary>
    public void CancelPendingOperation()
    {
        var op = m_PendingOperation;
        // Abort only while still queued; an operation already running or finished is left alone.
        if (op != null && op.Status == System.Windows.Threading.DispatcherOperationStatus.Pending)
        {
            m_PendingOperation.Abort();
        }

        // Cleared in every case, so a later call does nothing.
        m_PendingOperation = null;
    }

    /// <summary>
    /// Dispose of the instance
    /// </summary>
    /// <param name="disposing">True if should cleanly dispose false if called from destructor</param>
    protected virtual void Dispose(bool disposing)
    {
        // The operation is touched only on an explicit Dispose, never from a finalizer.
        if (disposing)
        {
            CancelPendingOperation();
        }
    }

    /// <summary>
    /// Public dispose, let the garbage collector kill it!
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
