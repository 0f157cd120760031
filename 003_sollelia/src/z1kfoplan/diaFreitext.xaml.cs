/*
 * Code-behind for a CGWindow subclass whose layout comes wholly from its XAML.
 */
using System.Configuration.Assemblies;
using System.Windows;
using System.Windows.Controls;
using CGScreenEnv;
using CGStartup;
using allebex;
using cgwin32;
using cgblazorXP;


namespace sollelia.z1kfoplan
{
    /// <summary>
    /// Interaktionslogik für diaFreitext.xaml
    /// </summary>
    public partial class DiaFreitext : CGWindow
    {
        public DiaFreitext()
        {
            // Must run first, since the controls declared in the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
