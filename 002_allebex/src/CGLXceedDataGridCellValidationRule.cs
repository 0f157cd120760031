/*
 * Cell validation rule for a CGLXceedDataGrid. It finds the editor in the cell, a CGLTextBox first
 * and otherwise a CGLComboBox, and asks the grid to validate it. A non-empty message from the grid
 * fails the cell with that message. Nothing is checked while the grid's
 * AusnahmeFuerInitializingInsertionRow flag is set.
 */
using System.Globalization;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.ValidationRules;

namespace allebex
{
  public class CGLXceedDataGridCellValidationRule : CellValidationRule
  {
    public override ValidationResult Validate(object value, CultureInfo culture, CellValidationContext context)
    {
      // The rule relies on the cell's grid being a CGLXceedDataGrid.
      CGLXceedDataGrid l_DataGrid = context.Cell.ParentColumn.DataGridControl as CGLXceedDataGrid;
      if (!l_DataGrid.AusnahmeFuerInitializingInsertionRow)
      {
        CGLTextBox l_TextBox = CGLXceedDataGrid.FindTextBox(context.Cell);
        if (l_TextBox != null)
        {
          string l_msg = l_DataGrid.InvokeDataValidation(l_TextBox, false);
          if (!string.IsNullOrEmpty(l_msg))
          {
            return new ValidationResult(false, l_msg);
          }
        }
        else
        {
          CGLComboBox l_ComboBox = CGLXceedDataGrid.FindComboBox(context.Cell);
          if (l_ComboBox != null)
          {
            string l_msg = l_DataGrid.InvokeDataValidation(l_ComboBox, false);
            if (!string.IsNullOrEmpty(l_msg))
            {
              return new ValidationResult(false, l_msg);
            }
          }
        }
      }
      // Cells with neither editor, and editors the grid accepts, count as valid.
      return ValidationResult.ValidResult;
    }
  }
}
