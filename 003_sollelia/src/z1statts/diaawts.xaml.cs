/*
 * Partial CGWindow subclass whose only code is a constructor that loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using z1commoncs;

namespace sollelia.z1statts
{
    public partial class diaAwTS : CGWindow
    {
        public diaAwTS()
        {
            InitializeComponent();
        }
    }
}
