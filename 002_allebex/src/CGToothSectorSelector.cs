/*
 * Fills a list box with every tooth sector except None and shows or collapses each item container
 * by the bit that matches its enum value in the VisibleSectors mask. The mask is applied when a
 * container is generated and again when the mask changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// Lists the sectors of a tooth in their enum order, so SelectedIndex is the CGToothSector value.
    /// Sectors whose bit is not set in VisibleSectors are collapsed, not removed.
    /// </summary>
    public class CGToothSectorSelector : ListBox
    {
        /// <summary>
        /// The default mask 0 collapses every sector until a mask is set.
        /// </summary>
        public static readonly DependencyProperty VisibleSectorsProperty = DependencyProperty.Register("VisibleSectors", typeof(int), typeof(CGToothSectorSelector), new FrameworkPropertyMetadata(0, OnVisibleSectorsChanged));

        public CGToothSectorSelector()
        {
            foreach (CGToothSector sector in Enum.GetValues(typeof(CGToothSector)))
            {
                if (sector != CGToothSector.None)
                    Items.Add(sector);
            }
        }

        public int VisibleSectors { get { return (int)GetValue(VisibleSectorsProperty); } set { SetValue(VisibleSectorsProperty, value); } }

        private static void OnVisibleSectorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CGToothSectorSelector that = (CGToothSectorSelector)d;
            foreach (object item in that.Items)
            {
                // Containers not generated yet give null here; they get their visibility from
                // PrepareContainerForItemOverride once they are made.
                DependencyObject element = that.ItemContainerGenerator.ContainerFromItem(item);
                if (element != null)
                    that.ShowSector(element, item);
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ShowSector(element, item);
        }

        /// <summary>
        /// Tests bit n for the sector with value n: a mask of 5 (binary 101) shows value 2 (5
        /// &gt;&gt; 2 &amp; 1 = 1) and collapses value 1 (5 &gt;&gt; 1 &amp; 1 = 0).
        /// </summary>
        private void ShowSector(DependencyObject element, object item)
        {
            ((UIElement)element).Visibility = (VisibleSectors >> (int)(CGToothSector)item & 1) != 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
