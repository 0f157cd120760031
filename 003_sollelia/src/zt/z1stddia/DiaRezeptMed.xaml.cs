using System.Windows;
using System.Windows.Controls;
using allebex;

namespace sollelia.zt.z1stddia
{
    /// <summary>
    /// Dialog zur Erstellung eines Rezepts für Medikamente.
    /// </summary>
    public partial class DiaRezeptMed : CGWindow
    {
        /// <summary>
        /// KK_GEBFREI and KK_GEBPFL share one panel without GroupName, so WPF allows only one
        /// checked.
        /// </summary>
        public DiaRezeptMed()
        {
            InitializeComponent();
        }
    }
}
