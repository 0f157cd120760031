/*
 * Code-behind for a CGWindow subclass whose constructor only loads the window's XAML markup and
 * adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using CGScreenEnv;
using allebex;
using cgwin32;
using cgblazorXP;

namespace sollelia.z1kfoplan
{
    /// <summary>
    /// Interaktionslogik für diaFormAll.xaml
    /// </summary>
    public partial class diaFormAll : CGWindow
    {
        public diaFormAll()
        {
            InitializeComponent();
        }
    }
}
