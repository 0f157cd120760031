/*
 * Code-behind part for a CGWindow whose layout comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1patstamm
{
    public partial class diaPrVers : CGWindow
    {
        public diaPrVers()
        {
            InitializeComponent();
        }
    }
}
