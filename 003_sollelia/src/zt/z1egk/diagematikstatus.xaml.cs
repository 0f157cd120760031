/*
 * Code-behind for a CGWindow whose constructor just builds the content declared in its XAML.
 */
using CardLink_V2_0_wrapper;
using cgvalue;
using cgversion;
using allebex;
using System.Windows;
using cgappcom;
using System.Windows.Controls;
using System.Windows.Interop;
using ch.gematik;

namespace sollelia.zt.z1egk {
    public partial class diaGematikStatus : CGWindow {

        public diaGematikStatus() {
            InitializeComponent();
        }

    }
}
