/*
 * Header row presenter that raises each column header's MinWidth to its current ActualWidth before
 * every measure. Headers can therefore grow, but never become narrower than the widest width they
 * have reached.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace allebex
{
  public class CGGridViewHeaderRowPresenter : GridViewHeaderRowPresenter
  {

    protected override Size MeasureOverride(Size constraint)
    {
      int ncount = VisualTreeHelper.GetChildrenCount(this);
      for (int i = 0; i < ncount; ++i)
      {
        GridViewColumnHeader o = VisualTreeHelper.GetChild(this, i) as GridViewColumnHeader;
        if (o != null && o.ActualWidth > o.MinWidth)
        {
          o.MinWidth = o.ActualWidth;
        }
      }
      return base.MeasureOverride(constraint);
    }
  }
}
