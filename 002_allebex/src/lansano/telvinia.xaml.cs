/*
 * The class here is DIAPDFCONFIG, whose constructor loads the "diapdfconfig" parameters, builds
 * the XAML UI and attaches the close handler to the context menu entry named closemnu.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;

using combit.Reporting;
using combit.Reporting.DataProviders;

using allebex;
using allebex.Printerman;
using System.Windows.Resources;
using System.Data.SqlClient;
using System.Windows.Controls.Primitives;

namespace allebex.lansano
{
    /// <summary>
    /// Interaction logic for diapdfconfig.xaml
    /// </summary>
    public partial class DIAPDFCONFIG : CGWindow
    {
        public DIAPDFCONFIG()
        {
            // Parms is assigned first, so it is already set while InitializeComponent runs.
            Parms = MWData.DATA("diapdfconfig");
            InitializeComponent();

            #region force-remove-button closeclicked explizit binden
            foreach (var closemnu in this.ContextMenu.Items)
            {
                // A non-MenuItem entry makes this null.
                MenuItem disablemnu = closemnu as MenuItem;
                if (disablemnu.Name == "closemnu")
                    disablemnu.Click += (CLOSECMDBINDING);
            }
            #endregion

        }
    }
}
