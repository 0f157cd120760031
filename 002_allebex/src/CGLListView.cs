/*
 * A ListView that always uses its own GridView and adds keyboard and mouse behaviour to it. Return
 * raises the double-click event, a letter or digit jumps to the next item whose chosen member
 * starts with it, a click on a row's check box selects that row, and a selected row's leading
 * check box gets focus. Mouse-up on the vertical scroll bar and any mouse-wheel event trigger
 * CGHelper.AutoSizeGridViewColumns. OnApplyTemplate hooks the scroll viewer, and its first
 * mouse-up then hooks the scroll bar.
 */
namespace allebex {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Dynamic;
    using System.Windows.Input;
    using System.Windows.Threading;
  
    public class CGLListView : System.Windows.Controls.ListView {
        public static readonly DependencyProperty LabelTextProperty;
        public static readonly DependencyProperty IsMandatoryProperty;
        public static readonly DependencyProperty HasForegroundColumnProperty;
        public static readonly DependencyProperty KeySearchMemberProperty;
        /// <summary>
        /// The scroll viewer from the template part LV_ScrollViewer. It is null until
        /// OnApplyTemplate runs, and stays null in design mode or when the template lacks that
        /// part.
        /// </summary>
        protected ScrollViewer sv;
        /// <summary>
        /// Found on the first mouse-up in the scroll viewer rather than in OnApplyTemplate.
        /// </summary>
        private ScrollBar verticalScrollBar;
        private bool inDesignMode;
        static CGLListView() {
            // Register the dependency properties
            LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLListView));
            IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLListView));
            HasForegroundColumnProperty = DependencyProperty.Register("HasForegroundColumn", typeof(bool), typeof(CGLListView));
            // A value of -1 turns type-ahead search off. A value of 0 or more names, as its
            // decimal text, the dynamic member that OnPreviewKeyDown reads.
            KeySearchMemberProperty = DependencyProperty.Register("KeySearchMember", typeof(int),typeof(CGLListView), new PropertyMetadata(-1));
            // Override the metadata of the DefaultStyleKey property.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLListView), new FrameworkPropertyMetadata(typeof(CGLListView)));
        }
        public CGLListView()
        {
		// In the designer, OnApplyTemplate skips all template work, including the base call.
		inDesignMode = DesignerProperties.GetIsInDesignMode(this);
		// Each list has its own GridView for the columns std adds. Setting View makes ListView
		// take the GridView's style key, so the key is set back for the theme's template.
		View = new GridView();
		DefaultStyleKey = typeof(CGLListView);
        }
        public string LabelText {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        public bool IsMandatory {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }
        public bool HasForegroundColumn {
            get { return (bool)GetValue(HasForegroundColumnProperty); }
            set { SetValue(HasForegroundColumnProperty, value); }
        }
        public int KeySearchMember {
            get { return (int)GetValue(KeySearchMemberProperty); }
            set { SetValue(KeySearchMemberProperty, value); }
        }
        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            // A style keyed by the ListViewItem type and based on the GridView item container
            // style is placed in this list's resources, so item containers get the grid row look.
            // If that resource is not found, the style has no base.
            Resources.Add(typeof(System.Windows.Controls.ListViewItem), new Style(typeof(System.Windows.Controls.ListViewItem), (Style)TryFindResource(System.Windows.Controls.GridView.GridViewItemContainerStyleKey)));
            // handledEventsToo is true because a CheckBox marks its mouse-down as handled, and
            // OnLeftButtonDown acts only on such handled presses.
            AddHandler(Control.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnLeftButtonDown), true);
        }
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e) {
            base.OnKeyDown(e);
            // Return raises MouseDoubleClick on this list, so double-click handlers also run for
            // Enter; marking the key handled stops further processing of it.
            if (e.Key == Key.Return) {
                MouseButtonEventArgs argsEvent = new MouseButtonEventArgs(Mouse.PrimaryDevice, e.Timestamp, MouseButton.Left) {
                   RoutedEvent = Control.MouseDoubleClickEvent,
                   Source = this.SelectedItem
                };

                this.RaiseEvent(argsEvent);
                e.Handled = true;
            }
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Type-ahead runs only when the view is a GridView and KeySearchMember is 0 or more;
            // the key must map to a letter or digit through CGHelper.GetCharFromKey.
            if (View is GridView && KeySearchMember >= 0) {
                char c = CGHelper.GetCharFromKey(e.Key);
                if (Char.IsLetterOrDigit(c)) {
                    c = Char.ToLower(c);
                    int n = this.Items.Count;
                    int i0 = this.SelectedIndex;
                    if (i0 < 0) {
                        i0 = 0;
                    }
                    TrivialGetMemberBinder binder = null;
                    // The scan starts one item past the selection and wraps with modulo n,
                    // visiting at most n-1 items, so the selected item itself is never tested.
                    // Example: with n=5 and selection 3, items 4, 0, 1, 2 are tested. With no
                    // selection it starts at item 1, so item 0 is skipped, and with a single item
                    // nothing is tested.
                    for (int index = 1; index < n; index++) {
                        int i = (index + i0) % n;
                        object obj = this.Items[i];
                        string s = null;
                        // Only DynamicObject items are searched. The member is read through a
                        // TrivialGetMemberBinder built once per key press, and any non-string
                        // result counts as no text.
                        if (obj is DynamicObject) {
                            if (binder == null) {
                                binder = new TrivialGetMemberBinder(KeySearchMember.ToString());
                            }
                            object result = null;
                            ((DynamicObject)obj).TryGetMember(binder, out result);
                            s = result as string;
                        }
                        if(!String.IsNullOrEmpty(s)) {
                            // Opening Bold, Italic and Underline tags are stripped so that the
                            // first visible character is compared, case-insensitively. Example:
                            // "<Bold>Apple" matches the A key.
                            s = s.Replace("<Bold>", "").Replace("<Italic>", "").Replace("<Underline>", "");
                            if (!String.IsNullOrEmpty(s) && Char.ToLower(s[0]) == c) {
                                e.Handled = true;
                                // Selection, scrolling and column auto-sizing are deferred to
                                // Background priority. Because the key is marked handled in
                                // preview, bubbling KeyDown handlers, including OnKeyDown here, do
                                // not act on it.
                                Action selProc = () => { SelectedItem = obj; ScrollIntoView(obj); CGHelper.AutoSizeGridViewColumns(this); };
                                Dispatcher.BeginInvoke(selProc, DispatcherPriority.Background);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes keyboard focus on any press inside the list that does not already have it, so
        /// type-ahead keys reach this list right after a click.
        /// </summary>
        protected override void OnPreviewMouseDown(System.Windows.Input.MouseButtonEventArgs e) {
            base.OnPreviewMouseDown(e);
            // Hledame vyraz z klavesnice po kliknuti do polozky 
            if (!IsKeyboardFocusWithin) {
                Focus();
            }
        }
        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Acts only when the first column is a CGGridViewCheckBoxColumn: the check box in the
            // selected row, found by the name that column gives it, gets focus. If the row has no
            // container, for example because it was never generated, nothing happens.
            if (View is GridView gv && gv.Columns.Count > 0 && gv.Columns[0] is CGGridViewCheckBoxColumn) {
                if (ItemContainerGenerator.ContainerFromItem(SelectedItem) is ListViewItem listViewItem) {
                    if (CGHelper.FindChild<CheckBox>(listViewItem, "CGGridViewCheckBoxColumn") is CheckBox myCheckBox) {
                        // Deferred to Background priority so that focus is set after the pending
                        // selection work.
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => myCheckBox.Focus()));
                    }
                }
            }
        }

        /// <summary>
        /// Covers clicks on a row's check box, which handles the press itself: the row containing
        /// the check box becomes SelectedItem. Unhandled presses are left to normal ListView
        /// selection.
        /// </summary>
        protected void OnLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Handled) {
                CheckBox checkbox = CGHelper.FindAncestorOrSelf<CheckBox>(e.OriginalSource as DependencyObject);
                if (checkbox != null) {
                    var lvi = CGHelper.FindAncestorOrSelf<ListViewItem>(checkbox);
                    if (lvi != null) {
                        SelectedItem = ItemContainerGenerator.ItemFromContainer(lvi);
                    }
                }
            }
        }
        public override void OnApplyTemplate() {
            if (inDesignMode) {
                return;
            }

            base.OnApplyTemplate();

            sv = Template.FindName("LV_ScrollViewer", this) as ScrollViewer;
            if (sv != null) {
                // handledEventsToo is true so that mouse-ups already handled by inner elements,
                // such as the scroll bar, still arrive here.
                sv.AddHandler(Control.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollViewerMouseUp_Handler), true);
            }
            // Each wheel event, handled or not, schedules a column auto-size.
            AddHandler(Control.MouseWheelEvent, new MouseWheelEventHandler(ScrollBar_MouseWheelHandler), true);
        }
        private void ScrollViewerMouseUp_Handler(object sender, MouseButtonEventArgs args) {
            // Runs once. It hooks the vertical scroll bar's mouse-up, handles a click on the
            // scroll viewer itself right away, then removes itself. RemoveHandler works with a new
            // delegate because delegates with the same target and method compare equal.
            verticalScrollBar = sv.Template.FindName("PART_VerticalScrollBar", sv) as ScrollBar;
            verticalScrollBar.AddHandler(Control.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollBarMouseUp_Handler), true);
            if (args.Source == sv) {
                ScrollBarMouseUp_Handler(sender, args);
            }
            sv.RemoveHandler(Control.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollViewerMouseUp_Handler));
        }
        private void ScrollBar_MouseWheelHandler(object sender, MouseWheelEventArgs args) {
            // Background priority lets the wheel scroll take effect before
            // CGHelper.AutoSizeGridViewColumns runs.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action<ListView>(CGHelper.AutoSizeGridViewColumns), this);
        }
        private void ScrollBarMouseUp_Handler(object sender, MouseButtonEventArgs args) {
            CGHelper.AutoSizeGridViewColumns(this);
        }

        /// <summary>
        /// Depth-first search of the visual tree: each child is tested before its own children, and
        /// the first match is returned, or null if there is none.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++) {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem) {
                    return (childItem)child;
                }
                else {
                    var childOfChild = FindVisualChild<childItem>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

    }
}
