/*
 * CGWindow subclass; its constructor calls InitializeComponent to build the window content
 * declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using z1commoncs;

namespace sollelia.z1statuber
{
    public partial class diaAwUEW : CGWindow
    {
        public diaAwUEW()
        {
            InitializeComponent();
        }
    }
}
