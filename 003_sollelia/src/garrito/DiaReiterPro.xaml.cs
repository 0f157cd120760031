/*
 * Window deriving from CGWindow whose constructor only builds its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;

using allebex;
using General1;

namespace sollelia.garrito
{
    public partial class DiaReiterPro : CGWindow
    {
        public DiaReiterPro()
        {
            InitializeComponent();
        }
    }
}
