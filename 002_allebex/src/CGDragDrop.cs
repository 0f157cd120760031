using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace allebex {
  /// <summary>
  /// Attached behaviour that raises CGDragStarted when the left button is held and moved far enough
  /// after a press.
  /// </summary>
  public class CGDragDrop {
    /// <summary>Sets the attached property which enables dragging of the control.</summary>
    /// <param name="element">The target element which you want to set the value of</param>
    /// <param name="value">The flag which controls dragging</param>
    public static void SetAllowDrag(DependencyObject element, bool value) {
      element.SetValue(AllowDragProperty, value);
    }
    /// <summary>
    /// Retrieves the value of the property
    /// </summary>
    /// <param name="element">The target element which you want to retrieve the setting from</param>
    public static bool GetAllowDrag(DependencyObject element) {
      return (bool)element.GetValue(AllowDragProperty);
    }

    public static readonly DependencyProperty AllowDragProperty =
        DependencyProperty.RegisterAttached("AllowDrag", typeof(bool), typeof(CGDragDrop),
            new FrameworkPropertyMetadata(false, AllowDragChanged));
    /// <summary>
    /// When the flag is changed, find the target element and set up
    /// the mouse events to detect the start of a drag.
    /// </summary>
    /// <param name="obj">The target and originator of the drag and drop operation</param>
    /// <param name="args">The event parameters, contains the new flag</param>
    public static void AllowDragChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
      // Setting the flag back to false does not remove handlers, and each true assignment adds
      // another set.
      if ((bool)args.NewValue && obj is FrameworkElement) {
        // locate our framework element and add our handler
        var element = (FrameworkElement)obj;
        // Handlers are instance methods, but all state they use is static, so only one drag can be
        // tracked at a time.
        var dd = new CGDragDrop();
        element.PreviewMouseLeftButtonDown += dd.PreviewMouseLeftButtonDown;
        // Registered with handledEventsToo so selectors that mark the click as handled still
        // report their selected item.
        element.AddHandler(FrameworkElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(dd.MouseLeftButtonDown), true);
        element.PreviewMouseLeftButtonUp += dd.PreviewMouseLeftButtonUp;
        element.PreviewMouseMove += dd.PreviewMouseMove;
      }
    }

    public static readonly RoutedEvent CGDragStartedEvent =
        EventManager.RegisterRoutedEvent("CGDragStarted", RoutingStrategy.Bubble, typeof(CGDragStartedEventHandler), typeof(CGDragDrop));

    public delegate void CGDragStartedEventHandler(object sender, CGDragStartedEventArgs e);

    /// <summary>
    /// Shared by all controls; while any tracked context menu is open no drag can start.
    /// </summary>
    private static bool contextMenuOpen=false;

    static CGDragDrop() {
      EventManager.RegisterClassHandler(typeof(ContextMenu), ContextMenu.OpenedEvent, new RoutedEventHandler(ContextMenuOpened));
      EventManager.RegisterClassHandler(typeof(ContextMenu), ContextMenu.ClosedEvent, new RoutedEventHandler(ContextMenuClosed));
    }

    /// <summary>
    /// Private constructor sets defaults, used to make individual copies for each DND enabled control.
    /// </summary>
    private CGDragDrop() {
      // These assignments reset the shared static state for every control that enables dragging.
      DragStartPoint = new Point(0, 0);
      startSender = null;
    }
    /// <summary>
    /// Hold an instance of the starting point to create the drag window from
    /// </summary>
    public static Point DragStartPoint;
    /// <summary>
    /// Hold an instance of the controls being dragged
    /// </summary>
    public static object DragDropItem;


    /// <summary>
    /// The originator of the eventing, used remove stale events
    /// </summary>
    static private UIElement startSender;
    static private int startTimestamp;
    static private int startIndex;

    /// <summary>
    /// Try to capture the position of the mouse
    /// </summary>
    /// <param name="sender">The originator, hopefully an IInputElement with it's context</param>
    /// <param name="e">The event</param>
    /// <remarks>The sender needs to be an IInputElement using coordinate space to call PointToScreen 
    /// so if it's not within a panel or window, there will be an exception.</remarks>
    private void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {

      //scrollbar, dann nicht ziehen
      if (CGHelper.FindAncestorOrSelf<ScrollBar>(sender as DependencyObject) != null) return;
      // Presses on a scrollbar, in the control or as the click target, must scroll rather than
      // start a drag.
      if (CGHelper.FindAncestorOrSelf<ScrollBar>(e.OriginalSource as DependencyObject) != null) return;
      if (contextMenuOpen) return;

      startSender = sender as UIElement;
      if (startSender != null) {
        // Stored in screen coordinates so the later comparison still works if the element moves.
        DragStartPoint = startSender.PointToScreen(e.GetPosition(startSender));
        startTimestamp = e.Timestamp;
        // -1 means no selection captured yet; MouseLeftButtonDown fills it once per press.
        startIndex = -1;
        DragDropItem = null;
      }
    }

    /// <summary>
    /// When the mouse button is pressed, try to get the selected index/item to drag and drop from a list.
    /// </summary>
    /// <param name="sender">The originator of the event</param>
    /// <param name="e">The event (not used)</param>
    private void MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      // Runs after the control handled the click, so SelectedIndex already reflects the item under
      // the mouse.
      if (startSender != null && sender == startSender && startIndex < 0) {
        Selector selector = sender as Selector;
        if (selector != null) {
          startIndex = selector.SelectedIndex;
          DragDropItem = selector.SelectedItem;
        }
      }
    }
    /// <summary>
    /// Mouse button has been released so stop event capture
    /// </summary>
    /// <param name="sender">The originator of the event</param>
    /// <param name="e">The event(not used)</param>
    private void PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
      // Releasing the button ends tracking, so a later move without a new press never starts a
      // drag.
      startSender = null;
    }
    /// <summary>
    /// Do the actual drag and drop work, but only if the control has previously captured a left button click
    /// </summary>
    /// <param name="sender">The originator of the eventing</param>
    /// <param name="e">The event arguments</param>
    private void PreviewMouseMove(object sender, MouseEventArgs e) {
      if (startSender != null && sender == startSender) {

        // A context menu opened during the press cancels the pending drag.
        if (contextMenuOpen) {
          startSender = null;
          return;
        }

        Point CurPos = startSender.PointToScreen(e.GetPosition(startSender));

        Vector Diff = DragStartPoint - CurPos;
        // if the users movement is at least the drag distance (like 3 pixels)
        if (e.LeftButton == MouseButtonState.Pressed) {
          // Movement beyond the system drag distance on either axis is needed, as well as the
          // button still being down.
          if (Math.Abs(Diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
            Math.Abs(Diff.Y) > SystemParameters.MinimumVerticalDragDistance) {
            // The button must also have been held more than 500 ms, so quick clicks with a small
            // movement do not drag.
            if (Math.Abs(e.Timestamp - startTimestamp) > 500) {
              // Cleared before raising so the event fires only once per press.
              startSender = null;
              ((sender as FrameworkElement)).RaiseEvent(new CGDragStartedEventArgs(CGDragStartedEvent, startIndex));
            }
          }
        }
      }
    }

    internal static void ContextMenuOpened(object sender, RoutedEventArgs e) {
      contextMenuOpen = true;
    }

    internal static void ContextMenuClosed(object sender, RoutedEventArgs e) {
      contextMenuOpen = false;
    }

  }

  public class CGDragStartedEventArgs : RoutedEventArgs {
    private readonly int _SelectedIndex;
    public int SelectedIndex {
      get {
        return _SelectedIndex;
      }
    }

    public CGDragStartedEventArgs(RoutedEvent routedEvent, int selectedIndex)
        : base(routedEvent) {
      _SelectedIndex = selectedIndex;
    }

  }
}
