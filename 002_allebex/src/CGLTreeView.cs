/*
 * TreeView with its own default style key, so WPF looks up a style keyed by this type rather than
 * TreeView's. It adds LabelText and IsMandatory dependency properties, which default to null and
 * false and only store their values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace allebex
{
  public class CGLTreeView : TreeView
  {
    static CGLTreeView()
    {
      //default style key override
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGLTreeView), new FrameworkPropertyMetadata(typeof(CGLTreeView)));
    }

    public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLTreeView));
    public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLTreeView));

    public string LabelText { get { return (string)GetValue(LabelTextProperty); } set { SetValue(LabelTextProperty, value); } }
    public bool IsMandatory { get { return (bool)GetValue(IsMandatoryProperty); } set { SetValue(IsMandatoryProperty, value); } }

  }
}
