/*
 * Code-behind for a CGWindow subclass; all visible content comes from its XAML, which is loaded
 * once when the window is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using CGScreenEnv;
using cgwin32;
using cgblazorXP;
using cgprocess;
using cgfiles;
using allebex;
using cgcommon;
using cgblazorXPbnd01;
using cgfileversion;
using dejavu;
using CGStartup;
using cgfilesbnd01;
using cgtouch;

namespace sollelia.z1kfoplan
{
    /// <summary>
    /// Interaktionslogik für diaKFOEBZ.xaml
    /// </summary>
    public partial class diaKFOEBZ : CGWindow
    {
        public diaKFOEBZ()
        {
            // Must stay the first step of the constructor.
            InitializeComponent();
        }
    }
}
