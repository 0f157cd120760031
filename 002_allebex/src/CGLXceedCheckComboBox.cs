/*
 * Xceed CheckComboBox with its own default style key and LabelText/IsMandatory properties, which
 * builds its displayed text from the selected items itself. Each item's display value is either
 * the item itself or, when DisplayMemberPath is set, the item's indexer read at the integer
 * position that path holds.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

using Xceed.Wpf.Toolkit;

namespace allebex
{
  public class CGLXceedCheckComboBox : CheckComboBox
  {

    static CGLXceedCheckComboBox()
    {
      //default style key override
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLXceedCheckComboBox), new FrameworkPropertyMetadata(typeof(CGLXceedCheckComboBox)));
    }

    public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLXceedCheckComboBox));
    public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLXceedCheckComboBox));

    public string LabelText { get { return (string)GetValue(LabelTextProperty); } set { SetValue(LabelTextProperty, value); } }
    public bool IsMandatory { get { return (bool)GetValue(IsMandatoryProperty); } set { SetValue(IsMandatoryProperty, value); } }

    protected override void UpdateText()
    {
      // For example, with Delimiter "," and DisplayMemberPath "2", selected rows holding "a" and
      // "b" at index 2 give "a,b".
      string text = string.Join(Delimiter, SelectedItems.Cast<object>().Select(x => MyGetItemDisplayValue(x)));

      // The text is written only when it differs. SetCurrentValue leaves any binding on Text in
      // place.
      if (string.IsNullOrEmpty(Text) || !Text.Equals(text))
      {
        SetCurrentValue(CheckComboBox.TextProperty, text);
      }
    }

    protected object MyGetItemDisplayValue(object item)
    {
      if (string.IsNullOrEmpty(DisplayMemberPath))
      {
        return item;
      }
      else
      {
        // DisplayMemberPath must parse as an integer, and the item type must expose an indexer
        // named Item taking one int; otherwise this throws.
        return item.GetType().GetProperty("Item").GetValue(item, new object[] { Convert.ToInt32(DisplayMemberPath) });
      }
    }
  }
}
