// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid.Views): the grid's view. ContainerHeight
// gives the height of the rows; the grid has no column chooser and no alternating row style.
using System.Windows;

namespace Xceed.Wpf.DataGrid.Views
{
    public class TableView : DependencyObject
    {
        public bool IsAlternatingRowStyleEnabled { get; set; }
    }

    public class TableflowView : TableView
    {
        internal static readonly DependencyProperty ContainerHeightProperty = DependencyProperty.Register("ContainerHeight", typeof(double), typeof(TableflowView), new PropertyMetadata(double.NaN));

        public double ContainerHeight { get { return (double)GetValue(ContainerHeightProperty); } set { SetValue(ContainerHeightProperty, value); } }
        public bool AllowColumnChooser { get; set; }
    }
}
