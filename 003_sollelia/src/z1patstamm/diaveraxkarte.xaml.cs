/*
 * Code-behind part for a CGWindow with no logic beyond loading XAML.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1patstamm
{
    public partial class diaVeraxKarte : CGWindow
    {
        #region InitCode
        public diaVeraxKarte()
        {
            // Builds the window's controls from markup.
            InitializeComponent();
        }
        #endregion InitCode
    }
}
