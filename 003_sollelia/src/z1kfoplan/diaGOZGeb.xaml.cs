/*
 * Code-behind for a CGWindow subclass whose constructor does nothing but load the window's XAML
 * markup.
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
    /// Interaktionslogik für diaGOZGeb.xaml
    /// </summary>
    public partial class diaGOZGeb : CGWindow
    {
        public diaGOZGeb()
        {
            // Without this call the window would show none of its declared content.
            InitializeComponent();
        }
    }
}
