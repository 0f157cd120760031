// Vendor namespaces that files only import; nothing in them is used.
namespace CefSharp.SchemeHandler { }
namespace MahApps.Metro.Controls { }
namespace OpenXmlPowerTools { }
namespace TwainWpf { }
namespace WPFMediaKit.DirectShow.Controls { }
