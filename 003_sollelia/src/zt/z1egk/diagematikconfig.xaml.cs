/*
 * Code-behind for a CGWindow that loads its XAML, then watches focus changes across the whole
 * window to switch the Neuanlage and Delete controls on or off.
 */
using cgversion;
using allebex;
using System;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace sollelia.zt.z1egk {
    /// <summary>
    /// Interaction logic for diaGematikConfig.xaml
    /// </summary>
    public partial class diaGematikConfig : CGWindow {

        public diaGematikConfig() {
            InitializeComponent();
            // GotFocus bubbles up from any element, so each focus change inside the window runs
            // the handler and re-evaluates both controls.
            FocusManager.AddGotFocusHandler(this, new RoutedEventHandler(OnGotFocusInWindow));
        }

        void OnGotFocusInWindow(Object sender, RoutedEventArgs e)
        {
            // The text boxes must hold focus themselves, while for the lists focus on any element
            // inside them also counts.
            var konnektorOrMandantHasFocus = TB_KONNEKTOREN.IsKeyboardFocused || LB_KONNEKTOREN.IsKeyboardFocusWithin || TB_MANDANTEN.IsKeyboardFocused|| LB_MANDANTEN.IsKeyboardFocusWithin;
            Neuanlage.IsEnabled = konnektorOrMandantHasFocus;
            Delete.IsEnabled = konnektorOrMandantHasFocus;
        }
        
    }
}
