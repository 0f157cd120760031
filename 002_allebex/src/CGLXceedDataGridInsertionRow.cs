/*
 * Xceed insertion row with its own default style key that starts with InsertionMode set to None.
 * The base constructor runs first, so this value replaces whatever the base set.
 */
using System.Windows;
using System.Windows.Automation;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Markup;
using Xceed.Wpf.DataGrid.Views;

namespace allebex
{
  public class CGLXceedDataGridInsertionRow : InsertionRow
  {
    static CGLXceedDataGridInsertionRow()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLXceedDataGridInsertionRow), new FrameworkPropertyMetadata(typeof(CGLXceedDataGridInsertionRow)));
    }

    public CGLXceedDataGridInsertionRow()
      : base()
    {
      this.InsertionMode = InsertionMode.None;
    }
  }
}
