// Stand-in for WPFSpark's FluidWrapPanel (not served here): a WrapPanel whose FluidItems follow
// its children, without the drag-to-reorder animation.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WPFSpark
{
    public class FluidWrapPanel : WrapPanel
    {
        public List<UIElement> FluidItems { get; } = new List<UIElement>();

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            if (visualAdded is UIElement added)
            {
                FluidItems.Add(added);
            }
            if (visualRemoved is UIElement removed)
            {
                FluidItems.Remove(removed);
            }
        }
    }
}
