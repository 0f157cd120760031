using System.Dynamic;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml.XPath;

using combit.Reporting;
using combit.Reporting.DataProviders;

using combit.Reporting.Wpf;

using calnera;
using renbedex;
using Xceed.Wpf.Toolkit.Zoombox;
using System.Windows.Resources;

namespace allebex.lansano
{
    /// <summary>
    /// Interaction logic for DIALULPREVIEW.xaml
    /// </summary>
    public partial class DIALULPREVIEW : CGWindow
    {



        public DIALULPREVIEW()
        {
            // set before InitializeComponent()
            //      especially to circumvent MW problem 
            //      with wide components too narrow label 
            //      wide combo (resp. left) displayed. 
            // We need to define MW prior to init.comp. !!!
            Parms = MWData.DATA("dialulpreview");

            InitializeComponent();
            #region force-remove-button closeclicked explizit binden
            // The close handler is attached by item Name; only the item named "closemnu" receives
            // CLOSECMDBINDING.
            foreach (var closemnu in this.ContextMenu.Items)
            {
                MenuItem disablemnu = closemnu as MenuItem;
                if (disablemnu.Name == "closemnu")
                    disablemnu.Click += (CLOSECMDBINDING);
            }
            #endregion   

   

        }
    }
}
