/*
 * Grid-derived partial class whose constructor only builds its content from the companion XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using allebex;
using z1commoncs;

namespace sollelia.z1stat
{
    public partial class diaRoeBuch : Grid
    {
        public diaRoeBuch()
        {
            InitializeComponent();
        }
    }
}
