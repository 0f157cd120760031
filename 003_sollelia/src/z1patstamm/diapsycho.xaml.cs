/*
 * Code-behind part for a CGWindow that just loads its XAML layout.
 */
using allebex;

namespace sollelia.z1patstamm
{
    public partial class diaPsycho : CGWindow
    {
        public diaPsycho()
        {
            InitializeComponent();
        }

    }
}
