// Vendor namespaces that files of this part only import.
namespace Xceed.Wpf.DataGrid.Settings { }
namespace Xceed.Wpf.Toolkit.PropertyGrid { }
namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors { }
