// Vendor namespaces that files only import; nothing in them is used.
namespace combit.Reporting.DataProviders { }
