/*
 * MediaElement that, when AutoRepeat is true, rewinds to position zero each time MediaEnded fires.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

using System.Windows.Media.Animation;

namespace allebex
{
  public class CGMediaElement :  System.Windows.Controls.MediaElement
  {
    public static readonly DependencyProperty AutoRepeatProperty = DependencyProperty.Register("AutoRepeat", typeof(bool), typeof(CGMediaElement));

    public CGMediaElement() : base()
    {
      // The handler is attached once here, and AutoRepeat is read only when the media ends, so
      // changing it at any time takes effect at the next end.
      this.MediaEnded += new RoutedEventHandler(this.OnMediaEnded);
    }

    public bool AutoRepeat
    {
      get { return (bool)GetValue(AutoRepeatProperty); }
      set { SetValue(AutoRepeatProperty, value); }
    }
    void OnMediaEnded(object sender, RoutedEventArgs e)
    {
      if (AutoRepeat)
      {
        this.Position = TimeSpan.FromSeconds(0);
      }
    }

  }
}
