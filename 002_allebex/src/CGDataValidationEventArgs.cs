using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;

namespace allebex
{
    /// <summary>
    /// Routed event data of CGDataValidation: the control whose entry is checked, and Result,
    /// which a handler sets to a message when it refuses the entry.
    /// </summary>
    public class CGDataValidationEventArgs : RoutedEventArgs
    {
        private Control m_Control;

        public CGDataValidationEventArgs(RoutedEvent routedEvent, object source, Control c)
            : base(routedEvent, source)
        {
            m_Control = c;
        }

        public string Result { get; set; }

        /// <summary>
        /// Row and column of the WPF DataGrid cell that holds the control; false outside such a
        /// cell.
        /// </summary>
        public bool GetClickRowAndCol(out DataGridRow row, out DataGridColumn col)
        {
            row = null;
            col = null;
            DataGridCell cell = m_Control == null ? null : CGHelper.FindAncestorOrSelf<DataGridCell>(m_Control);
            if (cell == null)
            {
                return false;
            }
            row = CGHelper.FindAncestorOrSelf<DataGridRow>(cell);
            col = cell.Column;
            return row != null;
        }

        /// <summary>
        /// The Xceed cell that holds the control; false outside such a cell.
        /// </summary>
        public bool GetClickCell(out Cell cell)
        {
            cell = m_Control == null ? null : CGHelper.FindAncestorOrSelf<Cell>(m_Control);
            return cell != null;
        }
    }
}
