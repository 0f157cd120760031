/*
 * A user control that edits a Color through hue, saturation and value sliders. Setting Color from
 * outside caps its value at MaxValue, moves the sliders to its HSV components and recolors the
 * saturation and value gradients. Moving a slider rebuilds Color from all three sliders. The
 * m_IsChanging flag keeps these two paths from feeding back into each other. Every Color change
 * raises the bubbling ColorChanged event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace allebex {
  /// <summary>
  /// Interaction logic for CGHSVColorPicker.xaml
  /// </summary>
  public partial class CGHSVColorPicker : UserControl {

    /// <summary>
    /// The selected color property.
    /// </summary>
    public static readonly DependencyProperty ColorProperty =
        DependencyProperty.Register("Color", typeof(Color), typeof(CGHSVColorPicker), new PropertyMetadata(Colors.Red, OnColorChanged));

    public Color Color {
      get { return (Color)GetValue(ColorProperty); }
      set { SetValue(ColorProperty, value); }
    }

    /// <summary>
    /// Max value for HSV value slidder
    /// </summary>
    public static readonly DependencyProperty MaxValueProperty =
        DependencyProperty.Register("MaxValue", typeof(double), typeof(CGHSVColorPicker), new PropertyMetadata(1.0));

    public double MaxValue {
      get { return (double)GetValue(MaxValueProperty); }
      set { SetValue(MaxValueProperty, value); }
    }

    /// <summary>
    /// The color changed event.
    /// </summary>
    public static readonly RoutedEvent ColorChangedEvent =
        EventManager.RegisterRoutedEvent("ColorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CGHSVColorPicker));

    /// <summary>
    /// Occurs when the color changes.
    /// </summary>
    public event RoutedEventHandler ColorChanged {
      add { AddHandler(ColorChangedEvent, value); }
      remove { RemoveHandler(ColorChangedEvent, value); }
    }


    public CGHSVColorPicker() {
      InitializeComponent();

      var gs = new LinearGradientBrush();

      var colors = ColorUtilities.GenerateHsvSpectrum();
      foreach (var c in colors) {
        // Each stop sits at its index divided by the count, so offsets run from 0 up to just below
        // 1; with 6 colors they are 0, 1/6, and so on up to 5/6.
        gs.GradientStops.Add(new GradientStop(c, (double)colors.IndexOf(c) / colors.Count));
      }
      RecH.Fill = gs;
      // WPF does not run the change callback for a default value, so the sliders and gradients are
      // synced to the default Color here.
      DoColorChanged();
    }

    private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var element = d as CGHSVColorPicker;
      element.DoColorChanged();

      // The event is raised even when DoColorChanged returned early, so slider moves notify
      // listeners as well.
      RoutedEventArgs routedEventArgs = new RoutedEventArgs(ColorChangedEvent);
      element.RaiseEvent(routedEventArgs);
    }

    private bool m_IsChanging = false;
    private void DoColorChanged() {

      if (m_IsChanging) return;

      Color c = Color;
      var hsv = ColorUtilities.ConvertRgbToHsv(c.R, c.G, c.B);

      if (hsv.V > MaxValue) {
        hsv.V = MaxValue;
        // Setting Color again re-enters OnColorChanged before the flag is set, which raises
        // ColorChanged for the capped color and runs this method for it.
        Color = ColorUtilities.ConvertHsvToRgb(hsv.H, hsv.S, hsv.V);
      }

      // The flag is held only around the slider writes, so the ValueChanged handlers they trigger
      // return at once instead of rebuilding Color.
      m_IsChanging = true;
      SliderH.Value = hsv.H;
      // The saturation gradient shows the hue at full saturation and value; the value gradient
      // shows hue and saturation at full value.
      GradientS.Color = ColorUtilities.ConvertHsvToRgb(hsv.H, 1, 1);
      SliderS.Value = hsv.S;
      GradientV.Color = ColorUtilities.ConvertHsvToRgb(hsv.H, hsv.S, 1);
      SliderV.Value = hsv.V;
      m_IsChanging = false;
    }

    private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
      DoValueChanged();
    }
    private void DoValueChanged() {

      if (m_IsChanging) return;

      // Setting Color below enters OnColorChanged, whose DoColorChanged returns at once under this
      // flag. As a result, the sliders are not rewritten and MaxValue is not applied on this path.
      m_IsChanging = true;
      double H = SliderH.Value;
      GradientS.Color = ColorUtilities.ConvertHsvToRgb(H, 1, 1);

      double S = SliderS.Value;
      GradientV.Color = ColorUtilities.ConvertHsvToRgb(H, S, 1);

      double V = SliderV.Value;
      Color = ColorUtilities.ConvertHsvToRgb(H, S, V);

      m_IsChanging = false;
    }
  }
}
