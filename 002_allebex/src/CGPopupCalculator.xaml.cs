/*
 * Popup that hosts a CGCalculator named Calc in its content's template. On each open it passes the
 * target element given at construction to the calculator, and it closes itself when the calculator
 * raises Click.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace allebex
{
    /// <summary>
    /// Standard material for CGPopupCalculator.xaml
    /// </summary>
    public partial class CGPopupCalculator : Popup
    {
        private UIElement m_Target;

        public CGPopupCalculator(UIElement target)
        {
            m_Target = target;
            InitializeComponent();
        }
        //----------------------------------------------------------------------
        protected override void OnOpened(EventArgs e)
        {
            // The lookup needs the content's template applied and an element named Calc of type
            // CGCalculator.
            CGCalculator cal = PopupContent.Template.FindName("Calc", PopupContent) as CGCalculator;
            cal.Target = m_Target;
            cal.Click += new RoutedEventHandler(OnCalcClick);
        }
        //----------------------------------------------------------------------
        // function in response to event click of the cgcalnumbtn.
        private void OnCalcClick(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }
        //----------------------------------------------------------------------

    }
}
