/*
 * Declares a partial allebex.CGWindow subclass whose constructor only loads its XAML markup.
 */
using System.Windows;

namespace sollelia.z1l
{
    /// <summary>
    /// diaLst
    /// </summary>
    public partial class diaLst : allebex.CGWindow
    {
        public diaLst()
        {
            this.InitializeComponent();

        }

    }
}
