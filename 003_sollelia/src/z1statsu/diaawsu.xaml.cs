/*
 * CGWindow-derived partial class with no logic beyond loading its XAML content in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using z1commoncs;

namespace sollelia.z1statsu
{
    public partial class diaAwSU : CGWindow
    {
        public diaAwSU()
        {
            InitializeComponent();
        }
    }
}
