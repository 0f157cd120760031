// Vendor namespaces that files only import; nothing in them is used.
namespace Xceed.Wpf.DataGrid.Settings { }
namespace Xceed.Wpf.Toolkit.PropertyGrid { }
namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors { }
