/*
 * Defines a CGWindow subclass whose constructor only loads its XAML-defined layout.
 */
using allebex;
using Emoji.Wpf;
using ExtERP;
using IdxWB;
using System.Windows;

namespace sollelia.z1fa
{
    public partial class DiaFA : CGWindow
    {
        public DiaFA()
        {
            InitializeComponent();
        }
    }
}
