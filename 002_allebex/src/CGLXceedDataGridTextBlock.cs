/*
 * Text block for a data grid cell that shows one value picked from a list. It takes the item at
 * SelectedIndex in ItemsSource, then the element at the numeric position given by
 * DisplayMemberPath. The three properties come from ItemsControl and Selector via AddOwner, and a
 * change to any of them recomputes Text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace allebex
{
  public class CGLXceedDataGridTextBlock : CGTextBlock
  {
    /// <summary>
    /// AddOwner reuses the existing property identity, so the usual XAML names apply, but with this
    /// type's own change callback.
    /// </summary>
    public static readonly DependencyProperty ItemsSourceProperty = ItemsControl.ItemsSourceProperty.AddOwner(typeof(CGLXceedDataGridTextBlock), new PropertyMetadata(new PropertyChangedCallback(OnChanged)));
    public static readonly DependencyProperty DisplayMemberPathProperty = ItemsControl.DisplayMemberPathProperty.AddOwner(typeof(CGLXceedDataGridTextBlock), new PropertyMetadata(new PropertyChangedCallback(OnChanged)));
    public static readonly DependencyProperty SelectedIndexProperty = Selector.SelectedIndexProperty.AddOwner(typeof(CGLXceedDataGridTextBlock), new PropertyMetadata(new PropertyChangedCallback(OnChanged)));

    static CGLXceedDataGridTextBlock()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLXceedDataGridTextBlock), new FrameworkPropertyMetadata(typeof(CGLXceedDataGridTextBlock)));
    }

    public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
    public string DisplayMemberPath { get { return (string)GetValue(DisplayMemberPathProperty); } set { SetValue(DisplayMemberPathProperty, value); } }
    public int SelectedIndex { get { return (int)GetValue(SelectedIndexProperty); } set { SetValue(SelectedIndexProperty, value); } }

    /// <summary>
    /// For example, two rows in ItemsSource with SelectedIndex 1 and DisplayMemberPath "0" show the
    /// first element of the second row. If any step fails, Text is cleared.
    /// </summary>
    static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      CGLXceedDataGridTextBlock l_textBlock = d as CGLXceedDataGridTextBlock;
      // Indexing needs an IList; any other enumerable shows nothing.
      IList l_list = l_textBlock.ItemsSource as IList;

      if (l_list != null && l_textBlock.SelectedIndex >= 0 && l_textBlock.SelectedIndex < l_list.Count)
      {
        IEnumerable l_item = l_list[l_textBlock.SelectedIndex] as IEnumerable;
        if (l_item != null && !string.IsNullOrEmpty(l_textBlock.DisplayMemberPath))
        {
          // DisplayMemberPath must be numeric, or Convert.ToInt32 throws.
          int l_DisplayMemberPath = Convert.ToInt32(l_textBlock.DisplayMemberPath);
          object l_val = CGHelper.GetFromEnumerable(l_item, l_DisplayMemberPath);
          // Non-string values show as empty, because the as-cast yields null.
          l_textBlock.Text = l_val as string;
          return;
        }
      }
      l_textBlock.Text = null;
    }
  }
}
