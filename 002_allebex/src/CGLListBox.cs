namespace allebex {
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// List box that shows a label and a mandatory mark and opens the selected entry when Enter is
    /// pressed.
    /// </summary>
    public class CGLListBox : System.Windows.Controls.ListBox {
        public static readonly DependencyProperty LabelTextProperty;
        public static readonly DependencyProperty IsMandatoryProperty;
        static CGLListBox() {
            // Register the dependency properties
            LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLListBox));
            IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLListBox));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLListBox), new FrameworkPropertyMetadata(typeof(CGLListBox)));
        }
        public string LabelText {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        public bool IsMandatory {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }

        /// <summary>
        /// Enter is turned into a MouseDoubleClick event whose Source is the selected item, so
        /// handlers written for double-click also open the entry from the keyboard; Handled stops
        /// Enter from bubbling further.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e) {
            base.OnKeyDown(e);
            if (e.Key == Key.Return) {
                MouseButtonEventArgs argsEvent = new MouseButtonEventArgs(Mouse.PrimaryDevice, e.Timestamp, MouseButton.Left) {
                   RoutedEvent = Control.MouseDoubleClickEvent,
                   Source = this.SelectedItem
                };

                this.RaiseEvent(argsEvent);
                e.Handled = true;
            }
        }
        /// <summary>
        /// A click inside an item gives keyboard focus to the list box itself, so key input that
        /// follows reaches this control.
        /// </summary>
        protected override void OnPreviewMouseDown(System.Windows.Input.MouseButtonEventArgs e) {
            base.OnPreviewMouseDown(e);
            // Hledame vyraz z klavesnice po kliknuti do polozky 
            if (!IsKeyboardFocusWithin) {
                Focus();
            }
        }
        /// <summary>
        /// Every item is wrapped in a CGListBoxItem instead of the default ListBoxItem. A style keyed
        /// by ListBoxItem applies to that exact type only, so the container takes it by reference
        /// (the row style std puts into the list's resources, else the default one).
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride() {
            CGListBoxItem item = new CGListBoxItem();
            item.SetResourceReference(StyleProperty, typeof(ListBoxItem));
            return item;
        }
    }
}
