using System;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace allebex
{
    /// <summary>
    /// Represents a dynamic list of pages and corresponding paging control
    /// </summary>
    public class CGPageGrid : ItemsControl
    {//----------------------------------------------------------------------
        /// <summary>
        /// Looked up from the template on first load or first Page change; all three stay null if
        /// the template lacks the named part.
        /// </summary>
        private Grid m_ManipulationGrid;
        private CGPageGridPanel m_Panel;
        private StackPanel m_RadioPanel;
        //----------------------------------------------------------------------
        // add dependency property
        public static readonly DependencyProperty PageProperty =
            DependencyProperty.Register("Page", typeof(int), typeof(CGPageGrid),
            new PropertyMetadata(0, OnPageChanged));
        //----------------------------------------------------------------------
        public int Page
        {
            get
            {
                return (int)GetValue(PageProperty);
            }
            set
            {
                SetValue(PageProperty, value);
            }
        }
        //----------------------------------------------------------------------
        // The theme style holds the parts looked up in DoInit.
        static CGPageGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGPageGrid), new FrameworkPropertyMetadata(typeof(CGPageGrid)));
        }
        //----------------------------------------------------------------------
        // Constructor
        public CGPageGrid()
        {
            // The grid itself never takes focus, so keyboard focus stays on the items inside the
            // pages.
            this.Focusable = false;
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }
        //----------------------------------------------------------------------
        // function in response to event Loaded.
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, and OnPageChanged may already have run DoInit; the
            // radio panel check keeps handlers from being attached twice.
            if (m_RadioPanel == null)
                DoInit();
        }
        //----------------------------------------------------------------------
        private void DoInit()
        {
            if (Template == null)
                return;
            // obtain the ManipulationGrid object
            m_ManipulationGrid =
                Template.FindName("ManipulationGrid", this) as Grid;
            if (m_ManipulationGrid != null)
            {
                m_ManipulationGrid.ManipulationDelta +=
                    new EventHandler<ManipulationDeltaEventArgs>(OnManipulationDelta);
                m_ManipulationGrid.ManipulationCompleted +=
                    new EventHandler<ManipulationCompletedEventArgs>(OnManipulationCompleted);
            }
            // obtain the thePanel object
            m_Panel = Template.FindName("thePanel", this) as CGPageGridPanel;
            if (m_Panel != null)
            {
                // add event of CGPagesChanged
                m_Panel.CGPagesChanged += new RoutedEventHandler(OnCGPagesChanged);
            }
            // obtain the RadioPanel object
            m_RadioPanel = Template.FindName("RadioPanel", this) as StackPanel;
            if (m_RadioPanel != null)
            {
                // create the element-radiobtn of m_RadioPanel
                CreateButtons();
            }
        }
        //----------------------------------------------------------------------
        // function in response to event CGPagesChanged.
        void OnCGPagesChanged(object sender, RoutedEventArgs e)
        {
            CreateButtons();
        }
        //----------------------------------------------------------------------
        // for Page property
        private static void OnPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CGPageGrid obj = (CGPageGrid)d;
            // A Page set before Loaded (for example from XAML or a binding) runs DoInit early; if
            // the matching button does not exist yet, CreateButtons checks it later.
            if (obj.m_RadioPanel == null)
                obj.DoInit();

            // set the children(object of radio) of m_RadioPanel according to Page
            if (obj.m_RadioPanel != null && (int)e.NewValue < obj.m_RadioPanel.Children.Count)
                (obj.m_RadioPanel.Children[(int)e.NewValue] as RadioButton).IsChecked = true;
        }
        //----------------------------------------------------------------------
        // Create multi-RadioButton objects as children of the m_RadioPanel. 
        private void CreateButtons()
        {
            // Pages is 0 until the panel has been measured, so the first call may create no
            // buttons and later calls come from CGPagesChanged.
            int newCount = m_Panel.Pages;
            int oldCount = m_RadioPanel.Children.Count;

            // Adjust number of buttons as necessary.
            if (oldCount < newCount)
            {
                // Only the missing buttons are added, so existing buttons keep their checked state
                // and handlers.
                for (int index = oldCount; index < newCount; index++)
                {
                    RadioButton btn = new RadioButton();
                    // this style is defult .
                    btn.Style = TryFindResource("CGPageGridRadioButton") as Style;
                    // group name is CGPageGridRadioButton
                    btn.GroupName = "CGPageGridRadioButton";
                    // add event to Checked
                    btn.Checked += new RoutedEventHandler(ButtonChecked);
                    // All buttons share one group, so checking one unchecks the others, and its
                    // index in the panel is the page number.
                    m_RadioPanel.Children.Add(btn);
                }
            }
            else if (oldCount > newCount)
            {
                // Surplus buttons are dropped from the end, so the remaining indices still match
                // page numbers.
                m_RadioPanel.Children.RemoveRange(newCount, oldCount - newCount);
            }
            // Select current page.
            // get the children(objcet of radiobtn) of m_RadioPanel 
            if (newCount > 0)
                (m_RadioPanel.Children[Page >= newCount ? newCount - 1 : Page] as RadioButton).IsChecked = true;
        }
        //----------------------------------------------------------------------
        // function in response to the event Checked of the radio button
        private void ButtonChecked(object sender, RoutedEventArgs e)
        {
            // IndexOf returns -1 for a button no longer in the panel, and that is ignored.
            int index = m_RadioPanel.Children.IndexOf(sender as UIElement);
            if (index >= 0)
                Page = index;
        }

        //----------------------------------------------------------------------
        private void OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            // Horizontal drags of 10 units or more are fed back as boundary feedback so the window
            // follows the swipe instead of the grid scrolling.
            if (Math.Abs(e.CumulativeManipulation.Translation.X) >= 10)
                e.ReportBoundaryFeedback(new
                    ManipulationDelta(new Vector(e.CumulativeManipulation.Translation.X, 0), 0, new Vector(), new Vector()));

            e.Handled = true;
        }
        //----------------------------------------------------------------------
        private void OnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            // A swipe of at least 50 units to the left moves to the next page and one to the right
            // moves to the previous page; nothing happens at the first or last page.
            if (e.TotalManipulation.Translation.X <= -50 && Page < m_Panel.Pages - 1)
            {
                Page++;
            }
            else if (e.TotalManipulation.Translation.X >= 50 && Page > 0)
            {
                Page--;
            }
            e.Handled = true;
        }
        //----------------------------------------------------------------------
        // bring the page holding the given object into view
        public void ScrollIntoView(object o)
        {
            // Before the template is applied the panel is missing, and the element is brought into
            // view directly.
            if (m_Panel != null)
            {
                m_Panel.ScrollIntoView(o);
            }
            else
            {
                (o as FrameworkElement).BringIntoView();
            }
        }
        //----------------------------------------------------------------------
    }
}
