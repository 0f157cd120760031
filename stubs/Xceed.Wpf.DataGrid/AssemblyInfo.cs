// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): the XAML namespace of the grid.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
