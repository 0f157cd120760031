/*
 * Constructor and fields of the data grid control: it notes design mode once and hooks the Loaded
 * and LayoutUpdated handlers, with the scroll and layout state kept in fields.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace allebex
{
    public partial class CGXceedTKDataGridControl
    {
        private ScrollViewer sv;
        private ScrollBar verticalScrollBar;
        private bool inDesignMode;
        private bool layoutUpdateNeeded;

        public CGXceedTKDataGridControl()
        {
            inDesignMode = DesignerProperties.GetIsInDesignMode(this);
            Loaded += CGLXceedDataGrid_Loaded;
            LayoutUpdated += CGLXceedDataGrid_LayoutUpdated;
        }
    }
}
