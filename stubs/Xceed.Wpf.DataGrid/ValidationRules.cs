// Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid.ValidationRules): the rules a column
// checks on the value of a cell when its edit ends.
using System.Globalization;
using System.Windows.Controls;

namespace Xceed.Wpf.DataGrid.ValidationRules
{
    public class CellValidationContext
    {
        internal CellValidationContext(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; }
    }

    public abstract class CellValidationRule
    {
        public abstract ValidationResult Validate(object value, CultureInfo culture, CellValidationContext context);
    }
}
