/*
 * Extends the WPF tab control so handlers can veto a tab switch. Once loaded, it syncs with its
 * items view and listens for that view's CurrentChanging, then raises the bubbling
 * SelectionChanging routed event with two tab indexes. If a handler marks the args handled, the
 * switch is cancelled. Layout exceptions are traced and answered with a wider minimum width.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    public class CGTabControl : TabControl
    {
        public static readonly RoutedEvent SelectionChangingEvent;

        static CGTabControl()
        {
            SelectionChangingEvent = EventManager.RegisterRoutedEvent("SelectionChanging",
                RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(CGTabControl));

            // Theme lookup now looks for a style keyed by CGTabControl instead of TabControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGTabControl), new FrameworkPropertyMetadata(typeof(CGTabControl)));
        }

        public event RoutedPropertyChangedEventHandler<int> SelectionChanging;

        public CGTabControl()
        {
            Loaded += new RoutedEventHandler(OnLoaded);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            IsSynchronizedWithCurrentItem = true;
            // Removing the handler first keeps one subscription when Loaded fires again.
            Items.CurrentChanging -= new System.ComponentModel.CurrentChangingEventHandler(Items_CurrentChanging);
            Items.CurrentChanging += new System.ComponentModel.CurrentChangingEventHandler(Items_CurrentChanging);
        }

        private void Items_CurrentChanging(object sender, System.ComponentModel.CurrentChangingEventArgs e)
        {
            if (e.IsCancelable && SelectionChanging != null)
            {
                FrameworkElement fe = ((System.ComponentModel.ICollectionView)sender).CurrentItem as FrameworkElement;
                int currentIndex = Items.IndexOf(fe);

                FrameworkElement fe2 = this.SelectedItem as FrameworkElement;
                int oldIndex = Items.IndexOf(fe2);
                // The constructor takes the old value first, so OldValue is currentIndex and
                // NewValue is oldIndex.
                RoutedPropertyChangedEventArgs<int> args = new RoutedPropertyChangedEventArgs<int>(currentIndex, oldIndex, SelectionChangingEvent);
                SelectionChanging(this, args);

                // When handled, the view change is cancelled and SelectedItem is set to the view's
                // current item. Otherwise it is set to the selection read before the event.
                if (args.Handled)
                {
                    e.Cancel = true;
                    SelectedItem = fe;
                }
                else SelectedItem = fe2;
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            try
            {
                return base.ArrangeOverride(finalSize);
            }
            catch (Exception e)
            {
                CGHelper.CGWPFTrace("CGTabControl.ArrangeOverride", e, null);
                // The change runs after this layout pass. For example, a 300-wide arrange sets
                // MinWidth to 310.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { MinWidth = finalSize.Width + 10; }));
            }
            return finalSize;
        }
    }
}
