using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;

using combit.Reporting;
using combit.Reporting.DataProviders;

using allebex;
using allebex.Printerman;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.DataGrid;
using calnera;
using renbedex;
using System.Windows.Resources;

namespace allebex.lansano
{
    public partial class diaPrint : CGWindow
    {

        
        
        public diaPrint()
        {
            // set before InitializeComponent()
            //      especially to circumvent MW problem 
            //      with wide components too narrow label 
            //      wide combo (resp. left) displayed. 
            // We need to define MW prior to init.comp. !!!
            Parms = MWData.DATA("diaprint");

            InitializeComponent();
            #region force-remove-button closeclicked explizit binden
            // The close handler is attached by item Name, so a menu item named anything other than
            // "closemnu" gets no close handler.
            foreach (var closemnu in this.ContextMenu.Items)
            {
                MenuItem disablemnu = closemnu as MenuItem;
                if (disablemnu.Name == "closemnu")
                    disablemnu.Click += (CLOSECMDBINDING);
            }
            #endregion   
            
            // Set after InitializeComponent; WPF bindings created there re-evaluate against Parms
            // once DataContext changes.
            this.DataContext = Parms;

        }

        
    }
}
