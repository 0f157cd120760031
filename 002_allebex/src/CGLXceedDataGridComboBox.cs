/*
 * Combo box for a data grid cell that, once loaded, can take its choices from its own row.
 * ItemsMemberPath holds a column index; the row value at that index is split at tab characters
 * into the item list, and Data is then selected. Without ItemsMemberPath, it raises an empty
 * selection change instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.DataGrid;
using System.Windows;

namespace allebex
{
  public class CGLXceedDataGridComboBox : CGLComboBox
  {
    public static readonly DependencyProperty ItemsMemberPathProperty = DependencyProperty.Register("ItemsMemberPath", typeof(string), typeof(CGLXceedDataGridComboBox));
    public CGLXceedDataGridComboBox()
    {
      Loaded += CGLXceedDataGridComboBox_Loaded;
    }

    public string ItemsMemberPath
    {

      get { return (string)GetValue(ItemsMemberPathProperty); }
      set { SetValue(ItemsMemberPathProperty, value); }
    }

    private void CGLXceedDataGridComboBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      MaxDropDownHeight = Double.NaN;
      string s_list = ItemsMemberPath;

      if (!string.IsNullOrEmpty(s_list))
      {
        Cell l_Cell = CGHelper.FindAncestorOrSelf<Cell>(this);
        if (l_Cell != null)
        {
          object l_row_data = l_Cell.DataContext;
          if (l_row_data is IEnumerable)
          {
            IEnumerable l_row_enum = l_row_data as IEnumerable;
            // For example, ItemsMemberPath "3" with the row's element 3 holding "Red\tGreen" gives
            // the items Red and Green. The path must be numeric, or Convert.ToInt32 throws.
            string[] l_array = CGHelper.GetFromEnumerable(l_row_enum, Convert.ToInt32(s_list)).ToString().Split(new char[] { '\t' });
            ItemsSource = l_array;
            // SelectedValue is set after ItemsSource so it can match one of the new items.
            SelectedValue = Data;
          }
        }
      }
      else
      {
        // No items are added or removed, so this only runs the selection handling once on load.
        OnSelectionChanged(new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new List<object>(), new List<object>()));
      }
    }
  }
}
