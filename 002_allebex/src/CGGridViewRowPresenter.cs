/*
 * Row presenter that rounds its measured height up to a whole number. When CGHelper.IsDotNet40
 * reports true, its Columns property defaults to one GridViewColumnCollection given in the
 * metadata.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.TextFormatting;

namespace allebex
{
  public class CGGridViewRowPresenter : GridViewRowPresenter
  {
    static CGGridViewRowPresenter()
    {
      if (CGHelper.IsDotNet40())
      {
        GridViewRowPresenterBase.ColumnsProperty.OverrideMetadata(typeof(CGGridViewRowPresenter), new FrameworkPropertyMetadata(new GridViewColumnCollection()));
      }
    }

    protected override Size MeasureOverride(Size constraint)
    {
      Size ret = base.MeasureOverride(constraint);
      // Rounding up keeps rows on whole heights; for example, a measured 20.4 becomes 21.
      ret.Height = Math.Ceiling(ret.Height);
      return ret;
    }
  }
}
