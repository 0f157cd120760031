// Vendor namespaces that files of this part only import.
namespace Xceed.Wpf.DataGrid.Converters { }
namespace Xceed.Wpf.DataGrid.Settings { }
