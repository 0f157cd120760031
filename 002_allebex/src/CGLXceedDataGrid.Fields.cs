/*
 * Declares the fields and constructor of CGLXceedDataGrid and the dependency property identifiers
 * of two of its column types. The constructor checks once for a designer and hooks the grid's
 * Loaded and LayoutUpdated events.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace allebex
{
    public partial class CGLXceedDataGrid
    {
        /// <summary>
        /// These are static readonly with no initializer here, so each can be assigned only in a
        /// static field initializer or the static constructor of the class.
        /// </summary>
        public static readonly DependencyProperty LabelTextProperty;
        public static readonly DependencyProperty IsMandatoryProperty;
        public static readonly DependencyProperty AutoReturnEditProperty;
        public static readonly DependencyProperty KeySearchColumnProperty;
        public static readonly RoutedEvent CGDataValidationEvent;

        private ScrollViewer sv;
        private ScrollBar verticalScrollBar;
        private bool inDesignMode;
        private bool layoutUpdateNeeded;
        private bool isUpdatingColumnsASync;

        /// <summary>
        /// While set, CGLXceedDataGridCellValidationRule passes every cell.
        /// </summary>
        public bool AusnahmeFuerInitializingInsertionRow { get; set; }

        public CGLXceedDataGrid()
        {
            // This is stored once and is true when a visual designer, not a running application,
            // hosts the grid.
            inDesignMode = DesignerProperties.GetIsInDesignMode(this);
            Loaded += CGLXceedDataGrid_Loaded;
            // LayoutUpdated is raised after any layout pass on the dispatcher, not only this
            // grid's, so its handler runs often.
            LayoutUpdated += CGLXceedDataGrid_LayoutUpdated;
        }
    }

    public partial class CGLXceedDataGridTextColumn
    {
        public static readonly DependencyProperty TextClassProperty;
        public static readonly DependencyProperty MaxLengthProperty;
    }

    public partial class CGLXceedDataGridComboColumnBase
    {
        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty DisplayMemberPathProperty;
        public static readonly DependencyProperty ItemsMemberPathProperty;
    }
}
