// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): the XAML namespace of the grid, and the
// theme that holds the default styles of its rows and cells.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
