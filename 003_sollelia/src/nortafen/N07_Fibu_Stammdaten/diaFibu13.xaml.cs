/*
 * Code-behind for a WPF window derived from CGWindow, whose only logic is a constructor that
 * builds the window from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.DataGrid.Export;
using Xceed.Wpf.DataGrid.ValidationRules;
using Xceed.Wpf.DataGrid.Converters;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Emoji.Wpf;
using System.Windows.Media.Animation;
using WPFMediaKit.DirectShow.Controls;
using DesignerWpfCSCustomControl1;
using DesignerWpfCS_MB;
using allebex;
using sollelia.nortafen.globals;
using NortaFenCs;
using sollelia.nortafen.a01_Stamm.localservices;
using sollelia.nortafen.dbservices;

namespace sollelia.nortafen.N07_Fibu_Stammdaten
{
    /// <summary>
    /// Interaktionslogik für diaFibu13.xaml
    /// </summary>
    public partial class diaFibu13 : CGWindow
    {
        /// <summary>
        /// Takes no arguments, so the window can be created in code or from markup.
        /// </summary>
        public diaFibu13()
        {
            // Builds the controls declared in the XAML and fills the named fields; until it runs,
            // those fields are null.
            InitializeComponent();
        }
    }
}
