// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid.Export): CsvClipboardExporter, which
// writes the visible columns of the grid's selected item as a comma-separated line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Xceed.Wpf.DataGrid.Export
{
    public class CsvFormatSettings
    {
        public char TextQualifier { get; set; } = '"';
    }

    public class CsvClipboardExporter
    {
        public bool IncludeColumnHeaders { get; set; } = true;
        public CsvFormatSettings FormatSettings { get; } = new CsvFormatSettings();

        internal string Export(DataGridControl grid)
        {
            var text = new StringBuilder();
            IList<ColumnBase> columns = grid.VisibleColumns;
            if (IncludeColumnHeaders)
                AppendLine(text, columns.Select(c => c.Title));
            // Only the one SelectedItem is written in this stub, whereas Xceed's exporter copies
            // every selected item.
            Row row = grid.GetRow(grid.SelectedItem);
            if (row != null)
                AppendLine(text, columns.Select(c => row.Cells[c.Index].Content));
            return text.ToString();
        }

        private void AppendLine(StringBuilder text, IEnumerable<object> values)
        {
            char q = FormatSettings.TextQualifier;
            text.AppendLine(string.Join(",", values.Select(v => q == '\0' ? Convert.ToString(v) : q + Convert.ToString(v).Replace(q.ToString(), new string(q, 2)) + q)));
        }
    }
}
