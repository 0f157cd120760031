/*
 * Popup that hosts a CGPopupTeethContent named Teeth in its content's template. On each open it
 * passes the target element from the constructor to that content, and it closes itself when the
 * content raises Click.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace allebex
{//----------------------------------------------------------------------
    /// <summary>
    /// Interaction logic for CGPopupTeeth.xaml
    /// </summary>
    public partial class CGPopupTeeth : Popup
    {//----------------------------------------------------------------------
        private UIElement m_Target;

        public CGPopupTeeth(UIElement target)
        {
            m_Target = target;
            InitializeComponent();
        }
        //----------------------------------------------------------------------
        protected override void OnOpened(EventArgs e)
        {
            // The lookup needs the content's template applied and an element named Teeth of type
            // CGPopupTeethContent.
            CGPopupTeethContent content = PopupContent.Template.FindName("Teeth", PopupContent) as CGPopupTeethContent;
            content.Target = m_Target;
            content.Click += new RoutedEventHandler(OnTeethClick);
        }
        //----------------------------------------------------------------------
        private void OnTeethClick(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }
        //----------------------------------------------------------------------
    }
}
