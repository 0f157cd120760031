/*
 * A control that shows a row of colored markers in the UniformGrid named UGrid from its template.
 * AddMarker adds markers one at a time, optionally with a context menu whose checkable items
 * toggle each marker. The Markers bit mask also adds markers: each set bit among the low 25
 * becomes a marker colored from a fixed palette, with a tooltip registered through
 * InitMarkerToolTip. The grid is located in OnApplyTemplate, and a mask set before then is drawn
 * at that point.
 */
using System;

using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Controls;

namespace allebex {
  public class CGIndexMarker : System.Windows.Controls.Control {

    /// <summary>
    /// The number of mask bits that are read; this is also the size of the shared tooltip table.
    /// </summary>
    private const int INDEXMARKERNUM = 25;
    private UniformGrid m_UGrid = null;

    public static readonly DependencyProperty MarkersProperty;
    static CGIndexMarker() {
      // The default of -1 draws no mask markers, since any negative value skips the rebuild loop.
      MarkersProperty = DependencyProperty.Register("Markers", typeof(int), typeof(CGIndexMarker),
          new FrameworkPropertyMetadata((int)-1, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsParentMeasure, OnChangeMarkers));
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGIndexMarker),
              new FrameworkPropertyMetadata(typeof(CGIndexMarker)));
    }

    public CGIndexMarker() {
      Focusable = false;
    }

    public int Markers {
      get { return (int)GetValue(MarkersProperty); }
      set { SetValue(MarkersProperty, value); }
    }


    private static void OnChangeMarkers(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      (d as CGIndexMarker).OnChangeMarkers();
    }

    /// <summary>
    /// Static, so tooltips registered through InitMarkerToolTip apply to every instance; entry i
    /// belongs to mask bit i.
    /// </summary>
    private static string[] MarkerToolTips = new string[INDEXMARKERNUM];
    /// <summary>
    /// Both flags are stored by the last AddMarker call and reused whenever the mask rebuilds the
    /// markers.
    /// </summary>
    private bool m_ViewOnly = false;
    private bool m_Config = false;

    private void OnChangeMarkers() {
      if (m_UGrid == null) return;
      // Clearing removes every border in the grid, including borders added directly through
      // AddMarker.
      m_UGrid.Children.Clear();
      int marker = this.Markers;
      if (marker >= 0) {
        for (int i = 0; i < INDEXMARKERNUM; i++) {
          // Bit i selects palette entry 241+i. For example, mask 5 (bits 0 and 2) yields entries
          // 241 and 243 with tooltips 0 and 2.
          if ((marker & (1 << i)) != 0) {
            this.AddMarker(null, MarkerToolTips[i], CGHelper.GetCGColor((CGColor)(241+i)), true, m_ViewOnly, m_Config);
          }
        }
      }

    }

    public override void OnApplyTemplate() {
      base.OnApplyTemplate();
      m_UGrid = Template.FindName("UGrid", this) as UniformGrid;
      this.OnChangeMarkers();
    }

    public void AddMarker(string text, string tooltip, Brush color, bool datagridmode, bool viewonly, bool config) {

      m_ViewOnly = viewonly;
      m_Config = config;

      // Applies the template on demand so the grid exists when markers are added before layout.
      if (m_UGrid == null) this.ApplyTemplate();
      MenuItem menuItem = null;
      // Outside datagrid mode, a marker with neither text nor tooltip gets a collapsed menu item
      // and border, but its menu item still takes a slot that GetMenuItem counts.
      bool isEmpty = string.IsNullOrWhiteSpace(text) && string.IsNullOrWhiteSpace(tooltip);

      if (!datagridmode) {
        menuItem = new MenuItem() { Header = text + " - " + tooltip, IsCheckable = true, IsChecked = true, StaysOpenOnClick = true };
        if (isEmpty) {
          menuItem.Visibility = Visibility.Collapsed;
        }
        // The menu is built by the first non-datagrid marker, so the configuration entry and
        // view-only visibility follow that call's flags.
        if (this.ContextMenu == null) {
          this.ContextMenu = new ContextMenu();

          if (m_Config) {
            var myMenu = new MenuItem() { Header = "Konfiguration" };
            CGHelper.SetMenuItemImageIcon(myMenu, "Config");

            myMenu.Click += OnConfigurationClick;
            this.ContextMenu.Items.Add(myMenu);
            this.ContextMenu.Items.Add(new Separator());
          }

          this.ContextMenu.Visibility = m_ViewOnly ? Visibility.Collapsed : Visibility.Visible;
        }
        this.ContextMenu.Items.Add(menuItem);
        if (color != null) {
          CGHelper.SetMenuItemRectangleIcon(menuItem, color);

          var scb = color as SolidColorBrush;
          // On bright colors the check glyph is painted black. ApplyTemplate must run first so the
          // Glyph path exists.
          if (scb != null && CGHelper.BrightLuminance(scb.Color) == true) {
            menuItem.ApplyTemplate();
            var path = CGHelper.FindChild<System.Windows.Shapes.Path>(menuItem, "Glyph");
            if (path != null) path.Fill = Brushes.Black;
          }
        }
      }
      var border = new Border() {
        CornerRadius = new CornerRadius(0, 0, 4, 4), // Radius
        Margin = new Thickness(0, 0, 3, 3),         // Abstände
        Padding = new Thickness(2),                 // Innenabstand
        ToolTip = tooltip,
        Background = color
      };

      if (datagridmode) {
        border.MinWidth = 10;
      } else if (!isEmpty) {

        // Visibility follows the menu item's check state, so unchecking an entry hides its marker
        // while the menu stays open.
        var bind = new System.Windows.Data.Binding("IsChecked");
        bind.Source = menuItem;
        bind.Converter = new BooleanToVisibilityConverter();
        border.SetBinding(Border.VisibilityProperty, bind);

        Brush fcolor = Brushes.White;

        var scb = color as SolidColorBrush;
        if (isEmpty == false && scb != null)
          fcolor = CGHelper.GetCGColor(CGHelper.BrightLuminance(scb.Color) ? CGColor.Black : CGColor.White);

        var textBlock = new TextBlock() {
          Text = text,
          Foreground = fcolor,
          HorizontalAlignment = HorizontalAlignment.Center,
          VerticalAlignment = VerticalAlignment.Center
        };
        border.Child = textBlock;
      } else {
        border.Visibility = Visibility.Collapsed;
      }

      this.m_UGrid.Children.Add(border);
    }

    private void OnConfigurationClick(object sender, RoutedEventArgs e) {
      // Re-raises the menu item's Click arguments from this control so handlers above it see the
      // configuration request.
      this.RaiseEvent(e);
    }

    public MenuItem GetMenuItem(int index) {
      // The configuration entry and its separator fill the first two menu slots, so index 0 maps
      // to item 2.
      if (m_Config) index += 2;
      return this.ContextMenu.Items[index] as MenuItem;
    }

    public static void InitMarkerToolTip(int i, string tooltip) {
      // i should lie in 0 to 24 to match the mask bits read by OnChangeMarkers.
      MarkerToolTips[i] = tooltip;
    }

  }
}
