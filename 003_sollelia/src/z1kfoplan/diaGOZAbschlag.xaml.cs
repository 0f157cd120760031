/*
 * Code-behind for a CGWindow subclass; the constructor loads its XAML, and the class defines no
 * logic of its own.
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
    /// Interaktionslogik für diaGOZAbschlag.xaml
    /// </summary>
    public partial class diaGOZAbschlag : CGWindow
    {
        public diaGOZAbschlag()
        {
            // Generated by the WPF build from the XAML file; it loads the markup and wires named
            // elements to fields.
            InitializeComponent();
        }
    }
}
