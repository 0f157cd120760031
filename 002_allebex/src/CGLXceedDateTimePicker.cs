/*
 * Xceed DateTimePicker with LabelText and IsMandatory dependency properties added. Unlike the
 * other labelled controls here, it keeps the base default style key, so it uses DateTimePicker's
 * style unless one is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

using Xceed.Wpf.Toolkit;

namespace allebex
{
  public class CGLXceedDateTimePicker : Xceed.Wpf.Toolkit.DateTimePicker
  {
    public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(CGLXceedDateTimePicker));
    public static readonly DependencyProperty IsMandatoryProperty = DependencyProperty.Register("IsMandatory", typeof(bool), typeof(CGLXceedDateTimePicker));

    public string LabelText { get { return (string)GetValue(LabelTextProperty); } set { SetValue(LabelTextProperty, value); } }
    public bool IsMandatory { get { return (bool)GetValue(IsMandatoryProperty); } set { SetValue(IsMandatoryProperty, value); } }
  }
}
