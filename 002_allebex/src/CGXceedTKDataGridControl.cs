/*
 * Extends the Xceed DataGridControl so that columns widen their minimum width to fit content and
 * hidden columns collapse to zero. Item and items-source changes only set layoutUpdateNeeded,
 * which the LayoutUpdated handler consumes by calling UpdateColumns once. Clicks on the scroll
 * viewer or scroll bar, mouse wheel and selection changes call UpdateColumns directly or through
 * the dispatcher. OnApplyTemplate stores the scroll viewer in sv, which the mouse handlers rely
 * on, and builds each column's display binding from its FieldName. In design mode none of this
 * runs.
 */
using System;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Settings;
using Xceed.Wpf.DataGrid.Views;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using XCD = Xceed.Wpf.DataGrid;

namespace allebex
{
    public partial class CGXceedTKDataGridControl : DataGridControl
    {
        /// <summary>
        /// Clearing the flag after the update means later layout passes do nothing until items
        /// change again.
        /// </summary>
        private void CGLXceedDataGrid_LayoutUpdated ( object sender, EventArgs e)
        {
            if ( layoutUpdateNeeded )
            {
                UpdateColumns ();
                layoutUpdateNeeded = false;
            }
        }
        // ------------------------------------------------------
        protected override void OnItemsChanged (NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged (e);
            // Only marks the columns as stale, and the refit happens on the next layout pass.
            layoutUpdateNeeded = true;
        }
        // -------------------------------------------------------
        protected override void OnItemsSourceChanged ( System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged ( oldValue, newValue);
            // Same deferral as OnItemsChanged, for a replaced source.
            layoutUpdateNeeded = true;
        }
        // ----------------------------------------------------
        private void CGLXceedDataGrid_Loaded (object sender, RoutedEventArgs e)
        {
            ( View as TableflowView).ContainerHeight = 9 + FontSize;
        }
        // ----------------------------------------------------
        public override void OnApplyTemplate()
        {
            // In design mode the base template logic is skipped as well, so sv stays unset.
            if ( ! inDesignMode)
            {
                base.OnApplyTemplate();
                sv = Template.FindName ("PART_ScrollViewer", this) as ScrollViewer;
                // Passing true means the handler still fires when the grid has already handled the
                // mouse-up.
                sv.AddHandler(ScrollViewer.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollViewerMouseUp_Handler), true);
                // As a preview handler it runs before the wheel scroll is processed.
                sv.AddHandler(ScrollViewer.PreviewMouseWheelEvent, new MouseWheelEventHandler(ScrollBar_MouseWheelHandler));
                foreach ( ColumnBase column in Columns)
                {
                    // Only Column instances get a binding, and other ColumnBase types are skipped.
                    Column dgColumn = column as Column;
                    if ( dgColumn != null)
                    {
                        // Binds to the column's FieldName, keeps its ReadOnly setting and replaces
                        // any DisplayMemberBindingInfo already assigned.
                        DataGridBindingInfo bindInfo = new DataGridBindingInfo();
                        bindInfo.ReadOnly = dgColumn.ReadOnly;
                        bindInfo.Path = new PropertyPath(dgColumn.FieldName, Array.Empty<object>());
                        dgColumn.DisplayMemberBindingInfo = bindInfo;
                    }
                }
            }
        }
        // ----------------------------------------------------
        private void ScrollViewerMouseUp_Handler (object sender, MouseButtonEventArgs args)
        {
            // The vertical scroll bar is looked up on the first mouse-up over the scroll viewer,
            // once its template exists, and is then hooked for wheel and mouse-up.
            verticalScrollBar = sv.Template.FindName ("PART_VerticalScrollBar", sv) as ScrollBar;
            verticalScrollBar.AddHandler(ScrollBar.PreviewMouseWheelEvent, new MouseWheelEventHandler(ScrollBar_MouseWheelHandler), true);
            verticalScrollBar.AddHandler(ScrollViewer.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollBarMouseUp_Handler), true);
            UpdateColumns ();
            // Removes itself so this setup runs once, because otherwise each click would add
            // another pair of scroll bar handlers.
            sv.RemoveHandler(ScrollViewer.MouseLeftButtonUpEvent, new MouseButtonEventHandler(ScrollViewerMouseUp_Handler));
        }
        // ----------------------------------------------------
        private void ScrollBarMouseUp_Handler (object sender, MouseButtonEventArgs args)
        {
            UpdateColumns ();
        }
        // ----------------------------------------------------
        private void ScrollBar_MouseWheelHandler (object sender, MouseWheelEventArgs args)
        {
            UpdateColumns ();
        }
        // ----------------------------------------------------
        protected override void OnSelectionChanged(DataGridSelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Queued at Background priority, so the fit runs after higher-priority work such as
            // layout and render.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action (UpdateColumns));
        }
        // -----------------------------------------------------
        private void UpdateColumns ()
        {
            if ( ! inDesignMode)
            {
                // Records whether any MinWidth grew, so that the parent is remeasured only when
                // needed.
                bool dimeChanged = false;
                foreach ( ColumnBase col in Columns)
                {
                    double width = col.GetFittedWidth();
                    // A visible column with no positive fitted width is left untouched.
                    if ( width > 0 && col.Visible)
                    {
                        // Adds 4 units of padding. For example, a fitted width of 96 gives 100,
                        // which is applied only if MinWidth is below 100, so columns never shrink
                        // here.
                        width += 4;
                        if ( col.MinWidth < width)
                        {
                            col.MinWidth = width;
                            dimeChanged = true;
                        }
                    }
                    else if ( ! col.Visible)
                    {
                        // A hidden column is zeroed, and once shown again it regains a MinWidth on
                        // the next fit.
                        col.MinWidth = 0;
                        col.Width = 0d;
                    }
                }
                // Invalidates the logical parent's measure so the larger minimum widths take
                // effect.
                if ( dimeChanged)
                {
                    ( LogicalTreeHelper.GetParent (this) as UIElement).InvalidateMeasure();
                }
            }        
        }

    }
}
