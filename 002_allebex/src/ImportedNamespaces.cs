// Vendor namespaces that files only import; nothing in them is used.
namespace combit.Reporting.DataProviders { }
namespace Xceed.Wpf.DataGrid.Markup { }
namespace Xceed.Wpf.DataGrid.Settings { }
namespace Xceed.Wpf.Toolkit.Primitives { }
namespace Xceed.Wpf.Toolkit.PropertyGrid { }
namespace Xceed.Wpf.Toolkit.Zoombox { }
