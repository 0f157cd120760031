/*
 * Code-behind part for a CGWindow whose constructor only builds the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.z1patstamm
{
    /// <summary>
    /// Interaction logic for diaTelPat.xaml
    /// </summary>
    public partial class diaTelPat : CGWindow
    {
        #region InitCode

        public diaTelPat()
        {
            // Must run before named controls are used.
            InitializeComponent();
        }

        #endregion InitCode
    }
}
