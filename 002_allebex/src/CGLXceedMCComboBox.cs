/*
 * Xceed multi-column combo box with its own default style key and LabelText/IsMandatory
 * properties, plus a static helper that creates one and binds data to it. BindMatrix wraps the
 * source in a DataGridCollectionView for the drop-down grid, or clears ItemsSource when the source
 * is null.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Effects;

using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Controls;

namespace allebex
{
  public class CGLXceedMCComboBox : MultiColumnComboBox
  {
    public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLXceedMCComboBox));
    public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLXceedMCComboBox));

    static CGLXceedMCComboBox()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLXceedMCComboBox), new FrameworkPropertyMetadata(typeof(CGLXceedMCComboBox)));
    }

    public string LabelText { get { return (string)GetValue(LabelTextProperty); } set { SetValue(LabelTextProperty, value); } }
    public bool IsMandatory { get { return (bool)GetValue(IsMandatoryProperty); } set { SetValue(IsMandatoryProperty, value); } }

  }

  public class CGLXceedMCComboBoxHelper
  {
    public static FrameworkElement Create()
    {
      // Callers receive the control as FrameworkElement and pass it back into BindMatrix.
      return new CGLXceedMCComboBox();
    }

    public static void BindMatrix(FrameworkElement combo, IEnumerable en)
    {
      // A null source clears both a binding on ItemsSource and a value that was set directly.
      if (en == null)
      {
        combo.ClearValue(MultiColumnComboBox.ItemsSourceProperty);
        return;
      }
      // Each call builds a fresh view over the source. The cast below relies on combo being a
      // CGLXceedMCComboBox, such as one from Create.
      DataGridCollectionView l_dgcv = new DataGridCollectionView(en);
      (combo as CGLXceedMCComboBox).ItemsSource = l_dgcv;
    }
  }
}
