/*
 * Code-behind for a CGWindow subclass whose constructor only loads its XAML markup, with no state
 * or event handlers in this code.
 */
using System.Windows;
using System.Windows.Controls;
using CGScreenEnv;
using allebex;
using cgwin32;
using cgblazorXP;
using CGStartup;
using cgfilesbnd01;
using cgcommon;
using cgblazorXPbnd01;
using cgfileversion;
using dejavu;
using cgtouch;


namespace sollelia.z1kfoplan
{
    /// <summary>
    /// Interaktionslogik für diaGozAbschlagsBerechnung.xaml
    /// </summary>
    public partial class diaGozAbschlagsBerechnung : CGWindow
    {
        public diaGozAbschlagsBerechnung()
        {
            // Creates the controls declared in the XAML, so any constructor code that touches them
            // must follow this call.
            InitializeComponent();
        }
    }
}
