using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Series;
using OxyPlot.Wpf;
using System.Windows;
using System.Windows.Controls;

namespace allebex
{//----------------------------------------------------------------------
    /// <summary>
    /// PlotView with bindable title, legend and margin settings, styled by its own default style.
    /// </summary>
    public class CGPlot : PlotView
    {
        // Register a Title dependency property with the specified property name, property type, and owner type.
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(CGPlot));

        // Register a IsLegendVisible dependency property with the specified property name, property type, owner type, and property metadata.
        public static readonly DependencyProperty IsLegendVisibleProperty =
            DependencyProperty.Register("IsLegendVisible", typeof(bool), typeof(CGPlot),
            new PropertyMetadata(true));

        // Register a LegendPlacement dependency property with the specified property name, property type, owner type, and property metadata.
        public static readonly DependencyProperty LegendPlacementProperty =
            DependencyProperty.Register("LegendPlacement", typeof(LegendPlacement), typeof(CGPlot),
            new PropertyMetadata(LegendPlacement.Inside));

        // Register a LegendPosition dependency property with the specified property name, property type, owner type, and property metadata.
        public static readonly DependencyProperty LegendPositionProperty =
            DependencyProperty.Register("LegendPosition", typeof(LegendPosition), typeof(CGPlot),
            new PropertyMetadata(LegendPosition.RightTop));

        // Register a LegendOrientation dependency property with the specified property name, property type, owner type, and property metadata.
        public static readonly DependencyProperty LegendOrientationProperty =
            DependencyProperty.Register("LegendOrientation", typeof(LegendOrientation), typeof(CGPlot),
            new PropertyMetadata(LegendOrientation.Vertical));

        // Register a PlotAreaBorderThickness dependency property with the specified property name, property type, owner type, and property metadata.
        public static readonly DependencyProperty PlotAreaBorderThicknessProperty =
            DependencyProperty.Register("PlotAreaBorderThickness", typeof(Thickness), typeof(CGPlot), new PropertyMetadata(new Thickness(double.NaN)));

        // Register a PlotMargins dependency property with the specified property name, property type, owner type, and property metadata.
        public static readonly DependencyProperty PlotMarginsProperty =
            DependencyProperty.Register("PlotMargins", typeof(Thickness), typeof(CGPlot), new PropertyMetadata(new Thickness(double.NaN)));

        /// <summary>
        /// Uses the CGPlot style from the theme instead of the PlotView one.
        /// </summary>
        static CGPlot()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGPlot),
                new FrameworkPropertyMetadata(typeof(CGPlot)));
        }
        //----------------------------------------------------------------------
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }

            set
            {
                SetValue(TitleProperty, value);
            }
        }
        //----------------------------------------------------------------------
        public bool IsLegendVisible
        {
            get
            {
                return (bool)GetValue(IsLegendVisibleProperty);
            }

            set
            {
                SetValue(IsLegendVisibleProperty, value);
            }
        }

        //----------------------------------------------------------------------
        public LegendPlacement LegendPlacement
        {
            get
            {
                return (LegendPlacement)GetValue(LegendPlacementProperty);
            }

            set
            {
                SetValue(LegendPlacementProperty, value);
            }
        }
        //----------------------------------------------------------------------
        public LegendPosition LegendPosition
        {
            get
            {
                return (LegendPosition)GetValue(LegendPositionProperty);
            }

            set
            {
                SetValue(LegendPositionProperty, value);
            }
        }
        //----------------------------------------------------------------------
        public LegendOrientation LegendOrientation
        {
            get
            {
                return (LegendOrientation)GetValue(LegendOrientationProperty);
            }

            set
            {
                SetValue(LegendOrientationProperty, value);
            }
        }
        //----------------------------------------------------------------------
        public Thickness PlotAreaBorderThickness
        {
            get
            {
                return (Thickness)GetValue(PlotAreaBorderThicknessProperty);
            }

            set
            {
                SetValue(PlotAreaBorderThicknessProperty, value);
            }
        }
        //----------------------------------------------------------------------
        public Thickness PlotMargins
        {
            get
            {
                return (Thickness)GetValue(PlotMarginsProperty);
            }

            set
            {
                SetValue(PlotMarginsProperty, value);
            }
        }
    }
}
