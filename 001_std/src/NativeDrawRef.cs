using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using system=System;

/// <summary>
/// Visual element for a native drawing object.
/// </summary>
internal class NativeDrawRef : System.Windows.FrameworkElement, system.IDisposable
{
    /// <summary>
    /// Stored as given; this class never frees it.
    /// </summary>
    protected unsafe NativeDraw * m_Owner;

    public unsafe NativeDrawRef(NativeDraw * owner)
    {
        m_Owner = owner;
    }

    /// <summary>
    /// Dispose of the instance
    /// </summary>
    /// <param name="disposing">True if should cleanly dispose false if called from destructor</param>
    protected virtual void Dispose(bool disposing)
    {
    }

    static NativeDrawRef() {
        system.Type typeFromHandle = typeof(NativeDrawRef);
        // A null focus visual style removes the default keyboard focus outline for this type.
        System.Windows.FrameworkPropertyMetadata metadata = new System.Windows.FrameworkPropertyMetadata((object)null);
        System.Windows.FrameworkElement.FocusVisualStyleProperty.OverrideMetadata(typeFromHandle, metadata);
    }

    protected override System.Windows.Media.HitTestResult HitTestCore(System.Windows.Media.PointHitTestParameters hitTestParameters)
    {
        System.Windows.Point hitPoint = hitTestParameters.HitPoint;
        // Any tested point counts as a hit, even where nothing is drawn.
        return new System.Windows.Media.PointHitTestResult(this, hitPoint);
    }

    /// <summary>
    /// The native render event that AttachDrawEvent keeps at offset 44 draws through the drawing
    /// context, which its readers take from the event's slot at offset 4.
    /// </summary>
    protected override unsafe void OnRender(DrawingContext drawingContext)
    {
        int @event = *(int*)((byte*)m_Owner + 44);
        if (@event != 0)
        {
            Module1.DispatchEvent((void*)@event, drawingContext);
        }
    }

    protected override void OnIsKeyboardFocusedChanged(System.Windows.DependencyPropertyChangedEventArgs e)
    {
      // Redraw on focus gain or loss, since no focus outline is drawn for it.
      this.InvalidateVisual();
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
