using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace allebex
{
    /***********************************************************************************************/
    /*** Class CGWindow: ***************************************************************************/
    /***********************************************************************************************/
    /// <summary>
    /// The base of the dialogs. Its template holds the tab border, the button tray with the
    /// keyboard button, the on-screen keyboard and a canvas for post-its above the content.
    /// </summary>
    public class CGWindow : Window
    {
        #region Static members
        /// <summary>
        /// The host's main window, in screen pixels, as the native side sets it.
        /// </summary>
        public static Rect MainRect { get; set; }

        /// <summary>
        /// Raised when AutoExpand expands or collapses the window.
        /// </summary>
        public static readonly RoutedEvent CGIsAutoExpandingEvent = EventManager.RegisterRoutedEvent("CGIsAutoExpanding", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CGWindow));

        /// <summary>
        /// Edits in an element marked with IgnoreChanges do not count as changes of the dialog.
        /// </summary>
        public static readonly DependencyProperty IgnoreChangesProperty = DependencyProperty.RegisterAttached("IgnoreChanges", typeof(bool), typeof(CGWindow), new FrameworkPropertyMetadata(false));

        public static bool GetIgnoreChanges(UIElement element)
        {
            return (bool)element.GetValue(IgnoreChangesProperty);
        }

        public static void SetIgnoreChanges(UIElement element, bool value)
        {
            element.SetValue(IgnoreChangesProperty, value);
        }

        static CGWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGWindow), new FrameworkPropertyMetadata(typeof(CGWindow)));
        }
        #endregion

        private readonly ScaleTransform m_Scale = new ScaleTransform(1, 1);
        private WindowStyle m_WindowStyle = WindowStyle.SingleBorderWindow;
        private bool m_IsExpanded = true;

        /// <summary>
        /// The context menu holds the item "closemnu", which closes the dialog through CLOSECMDBINDING.
        /// </summary>
        public CGWindow()
        {
            ContextMenu = new ContextMenu();
            ContextMenu.Items.Add(new MenuItem { Name = "closemnu", Header = "Schließen" });
            ((MenuItem)ContextMenu.Items[0]).Click += CLOSECMDBINDING;
        }

        #region Properties
        /// <summary>
        /// The dialog's parameters (see MWData), set before InitializeComponent.
        /// </summary>
        public object Parms { get; set; }

        public CGAutoExpandMode AutoExpandMode { get; set; }

        public FrameworkElement ButtonTray
        {
            get { return Part<FrameworkElement>("PART_ButtonTray"); }
        }

        /// <summary>
        /// False gives back the window style that the title bar was taken from.
        /// </summary>
        public bool NoTitleBar
        {
            get { return WindowStyle == WindowStyle.None; }
            set
            {
                if (value && WindowStyle != WindowStyle.None)
                    m_WindowStyle = WindowStyle;
                WindowStyle = value ? WindowStyle.None : m_WindowStyle;
            }
        }
        #endregion

        /// <summary>
        /// Marks the click handled, so a dialog that hooks this handler to "closemnu" too closes once.
        /// </summary>
        public void CLOSECMDBINDING(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            FrameworkElement root = GetTemplateChild("PART_Root") as FrameworkElement;
            if (root != null)
                root.LayoutTransform = m_Scale;
            Button keyboard = GetTemplateChild("PART_Keyboard") as Button;
            if (keyboard != null)
                keyboard.Click += (s, e) => SwitchKeyboard();
        }

        private T Part<T>(string name) where T : class
        {
            ApplyTemplate();
            return GetTemplateChild(name) as T;
        }

        public void SetScale(double scale)
        {
            m_Scale.ScaleX = scale;
            m_Scale.ScaleY = scale;
        }

        #region Keyboard
        public void ShowKeyboard(bool show)
        {
            UIElement keyboard = Part<UIElement>("PART_CGKeyboard");
            if (keyboard != null)
                keyboard.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SwitchKeyboard()
        {
            UIElement keyboard = Part<UIElement>("PART_CGKeyboard");
            if (keyboard != null)
                ShowKeyboard(keyboard.Visibility != Visibility.Visible);
        }
        #endregion

        #region Auto expand
        /// <summary>
        /// A collapsed window shows its tray only, not its content. Off leaves the window as it is;
        /// Automatic expands it when it is activated and collapses it when it is deactivated.
        /// </summary>
        public void AutoExpand(bool expand)
        {
            if (AutoExpandMode == CGAutoExpandMode.Off || expand == m_IsExpanded)
                return;
            m_IsExpanded = expand;
            UIElement content = Part<UIElement>("PART_Content");
            if (content != null)
                content.Visibility = expand ? Visibility.Visible : Visibility.Collapsed;
            RaiseEvent(new RoutedEventArgs(CGIsAutoExpandingEvent, this));
        }

        public bool IsExpanded()
        {
            return m_IsExpanded;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (AutoExpandMode == CGAutoExpandMode.Automatic)
                AutoExpand(true);
        }

        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);
            if (AutoExpandMode == CGAutoExpandMode.Automatic)
                AutoExpand(false);
        }
        #endregion

        public void OpenCGPostIts(List<string> data, bool withpat, bool ro)
        {
            CGPostIt.OpenCGPostIts(Part<Canvas>("PART_PostIts"), data, withpat, ro);
        }
    }
}
