/*
 * Partial CGWindow subclass; its constructor only loads the layout declared in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using z1commoncs;

namespace sollelia.z1stat
{
    public partial class diaStat : CGWindow
    {
        public diaStat()
        {
            InitializeComponent();
        }
    }
}
