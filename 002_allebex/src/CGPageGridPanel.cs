/*
 * Lays out its visible children as equal cells in a grid split into pages, and shows only the
 * children of the current Page. MeasureOverride finds the largest child size, and CalcPages
 * derives columns, rows and the Pages count from the available size. ArrangeOverride then places
 * children through DoArrangeOverride, which also reports the page holding a focused or requested
 * element so the panel can switch to it. A change to Page re-arranges at once. CGPagesChanged
 * bubbles when the page count changes or when arrange switches pages, and CGPageGrid uses it to
 * rebuild its radio buttons.
 */
using System;

using System.Windows;
using System.Windows.Input;

namespace allebex
{
    //----------------------------------------------------------------------
    public class CGPageGridPanel : System.Windows.Controls.Panel
    {
        /// <summary>
        /// Count of non-collapsed children from the last measure. Children hidden on other pages
        /// still count.
        /// </summary>
        private int m_VisibleChildren;
        private int m_Columns;
        private int m_Rows;
        /// <summary>
        /// Largest desired child size. It starts at 1 by 1, so the divisions in CalcPages never
        /// divide by zero.
        /// </summary>
        private Size m_ChildSize;

        /// <summary>
        /// Horizontal gap between columns. The vertical gap is zero, so rows sit edge to edge.
        /// </summary>
        private const double m_PaddingX = 60;
        private const double m_PaddingY = 0;

        /// <summary>
        /// Element queued by ScrollIntoView and consumed by the next ArrangeOverride.
        /// </summary>
        private UIElement m_ScrollIntoView;
        //----------------------------------------------------------------------
        // Register a read-only dependency property. Code outside the class can read, but not write, the property value. 
        private static readonly DependencyPropertyKey PagesPropertyKey =
            DependencyProperty.RegisterReadOnly("Pages", typeof(int), typeof(CGPageGridPanel),
                new PropertyMetadata(0));

        // Pages property
        public static readonly DependencyProperty PagesProperty = PagesPropertyKey.DependencyProperty;

        // Page property
        public static readonly DependencyProperty PageProperty =
            DependencyProperty.Register("Page", typeof(int), typeof(CGPageGridPanel),
                new PropertyMetadata(OnPageChanged));

        public static readonly RoutedEvent CGPagesChangedEvent =
            EventManager.RegisterRoutedEvent("CGPagesChanged", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(CGPageGridPanel));

        //----------------------------------------------------------------------
        public int Pages
        {
            get { return (int)GetValue(PagesProperty); }
            // Writes go through the key, so only this class and its subclasses can change Pages.
            protected set { SetValue(PagesPropertyKey, value); }
        }

        public int Page
        {
            get { return (int)GetValue(PageProperty); }
            set { SetValue(PageProperty, value); }
        }

        public event RoutedEventHandler CGPagesChanged
        {
            add { AddHandler(CGPagesChangedEvent, value); }
            remove { RemoveHandler(CGPagesChangedEvent, value); }
        }
        //----------------------------------------------------------------------
        public static void OnPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CGPageGridPanel panel = (CGPageGridPanel)d;
            // Re-places the children right away with the last rendered size instead of waiting for
            // a layout pass.
            panel.DoArrangeOverride(panel.RenderSize, null);
        }

        //----------------------------------------------------------------------
        protected override Size MeasureOverride(Size constraint)
        {
            // This is the size that we will eventually return
            Size sizetoreturn = new Size();
            // Reset first, so a panel with no visible children reports zero pages and an empty
            // size.
            m_ChildSize = new Size(1, 1);
            m_VisibleChildren = 0;
            Pages = 0;
            m_Columns = m_Rows = 0;

            foreach (UIElement child in InternalChildren)
            {
                if (child.Visibility != Visibility.Collapsed)
                {
                    m_VisibleChildren++;
                    child.Measure(constraint);

                    Size childSize = CGHelper.GetDesiredSizeWithoutMargin(child);

                    if (m_ChildSize.Width < childSize.Width) m_ChildSize.Width = childSize.Width;
                    if (m_ChildSize.Height < childSize.Height) m_ChildSize.Height = childSize.Height;
                }
            }
            if (m_VisibleChildren > 0)
            {
                // With an unbounded dimension no page split can be computed, so the panel asks for
                // one cell and leaves Pages at zero.
                if (constraint.Width == Double.PositiveInfinity || constraint.Height == Double.PositiveInfinity)
                {
                    sizetoreturn = m_ChildSize;
                }
                else
                {
                    CalcPages(constraint);
                    sizetoreturn.Width = m_Columns * m_ChildSize.Width;
                    sizetoreturn.Height = m_Rows * m_ChildSize.Height;
                }
            }
            //return the size needed by this instance
            return sizetoreturn;
        }

        //----------------------------------------------------------------------
        private void CalcPages(Size constraint)
        {
            int oldpages = Pages;

            // Fits as many whole cells as the width allows, then drops one column if the gaps push
            // the total over. For example, width 600 and cell 200 give 3 columns; 3*200+2*60=720
            // exceeds 600, so 2 remain. At least one column is kept even when a cell is wider than
            // the constraint.
            m_Columns = (int)(constraint.Width / m_ChildSize.Width);
            if (m_ChildSize.Width * m_Columns + m_PaddingX * (m_Columns - 1) > constraint.Width)
                m_Columns--;
            if (m_Columns == 0)
                m_Columns = 1;

            m_Rows = (int)(constraint.Height / m_ChildSize.Height);
            if (m_ChildSize.Height * m_Rows + m_PaddingY * (m_Rows - 1) > constraint.Height)
                m_Rows--;
            if (m_Rows == 0)
                m_Rows = 1;

            int nRowsColum = m_Columns * m_Rows;
            // Ceiling division: 7 visible children on a 2 by 3 page give (7+5)/6=2 pages. Callers
            // only run this with visible children, so the result is at least 1.
            int newPages = (m_VisibleChildren + nRowsColum - 1) / nRowsColum;

            if (newPages != oldpages)
            {
                Pages = newPages;
                // Keeps Page inside the new range; shrinking to 2 pages moves Page 4 to 1.
                if (Page >= newPages)
                    Page = newPages - 1;
                RaiseEvent(new RoutedEventArgs(CGPagesChangedEvent, this));
            }
        }

        //----------------------------------------------------------------------
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (m_VisibleChildren <= 0)
            {
                // end of the function
                return new Size();
            }
            // The pending request is taken and cleared so it applies to this pass only. Without
            // one, the page holding keyboard focus is kept in view.
            UIElement scrollIntoView = m_ScrollIntoView;
            m_ScrollIntoView = null;
            if (scrollIntoView == null && IsKeyboardFocusWithin)
            {
                scrollIntoView = Keyboard.FocusedElement as UIElement;
            }

            // Recomputed with the final arrange size, which may differ from the measure
            // constraint.
            CalcPages(arrangeSize);
            int pageIndex = DoArrangeOverride(arrangeSize, scrollIntoView);

            // The target sits on another page, so switch to it. Setting Page already arranges with
            // RenderSize through OnPageChanged; the next call repeats that with arrangeSize.
            if (pageIndex >= 0 && pageIndex != Page)
            {
                Page = pageIndex;
                DoArrangeOverride(arrangeSize, null);
                RaiseEvent(new RoutedEventArgs(CGPagesChangedEvent, this));
            }
            // return arrangeSize as the final size
            return arrangeSize;
        }

        //----------------------------------------------------------------------
        private int DoArrangeOverride(Size arrangeSize, UIElement focus)
        {
            // Cells share the width left after the column gaps: 600 wide with 2 columns gives
            // (600-60)/2=270 per cell.
            double cx = (arrangeSize.Width - m_PaddingX * (m_Columns - 1)) / m_Columns;
            double cy = (arrangeSize.Height - m_PaddingY * (m_Rows - 1)) / m_Rows;

            int resultPageIndex = -1;

            // When cells would have no positive size, nothing is placed and -1 is returned.
            if (cx > 0 && cy > 0)
            {
                int pageIndex = 0;
                int columnIndex = 0;
                int rowIndex = 0;

                int page = Page;

                foreach (UIElement child in InternalChildren)
                {
                    if (child.Visibility != Visibility.Collapsed)
                    {
                        // Records the page of a child that is or holds the focus element. If
                        // several match, the last one wins.
                        if (focus != null && CGHelper.IsEqualOrChild(child, focus))
                            resultPageIndex = pageIndex;

                        if (pageIndex == page)
                        {
                            child.Visibility = Visibility.Visible;
                            child.Arrange(new Rect(columnIndex * (cx + m_PaddingX), rowIndex * (cy + m_PaddingY), cx, cy));
                        }
                        else
                        {
                            // Off-page children are Hidden, not Collapsed, so they keep counting
                            // in m_VisibleChildren and in this page walk.
                            child.Visibility = Visibility.Hidden;
                            child.Arrange(new Rect());
                        }
                        // Fills rows first, then the next column, then the next page. With 2 rows
                        // and 2 columns, the fifth child starts page 1.
                        rowIndex++;
                        if (rowIndex >= m_Rows)
                        {
                            rowIndex = 0;
                            columnIndex++;
                            if (columnIndex >= m_Columns)
                            {
                                columnIndex = 0; pageIndex++;
                            }
                        }
                    }
                }
            }
            return resultPageIndex;
        }

        //----------------------------------------------------------------------
        public void ScrollIntoView(object o)
        {
            UIElement ui = o as UIElement;
            // Only Hidden elements are queued, since only they sit on another page. Arrange is
            // invalidated so ArrangeOverride picks the element up.
            if (ui != null && ui.Visibility == Visibility.Hidden)
            {
                m_ScrollIntoView = ui;
                InvalidateArrange();
            }
        }
    }
}
