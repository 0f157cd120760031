/*
 * A list item with its own default style whose measured height is rounded up to a whole unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace allebex {
    class CGListBoxItem : ListBoxItem {
        static CGListBoxItem() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGListBoxItem), new FrameworkPropertyMetadata(typeof(CGListBoxItem)));
        }

        protected override Size MeasureOverride(Size constraint) {
            Size ret = base.MeasureOverride(constraint);
            // A height of 20.4 becomes 21, so items stack on whole units.
            ret.Height = Math.Ceiling(ret.Height);
            return ret;
        }
    }
}
