/*
 * Declares an editable combo box column for the Xceed DataGrid, whose constructor hands itself to
 * CGLXceedDataGrid.InitColumn.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;


namespace allebex
{
    [Description("Xceed DatGrid Editable Combobox Column")]
    public class CGLXceedDataGridEditableComboColumn : CGLXceedDataGridComboColumnBase
    {
        // ------------------------------------------------------
        public CGLXceedDataGridEditableComboColumn ()
        {
            // Passes the cell editor template key first, then the cell content template key, then
            // the flag true.
            CGLXceedDataGrid.InitColumn(this, "CGLXceedDataGridEditableComboColumnCellEditorTemplate", "CGLXceedDataGridEditableComboColumnCellContentTemplate", true);
        }
    }
}
