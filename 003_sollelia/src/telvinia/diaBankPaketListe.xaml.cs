/*
 * Window derived from CGWindow whose constructor does nothing but load its XAML layout.
 */
using System.IO.Packaging;
using System.Windows;
using MahApps.Metro.Controls;
using cgInit;
using cgSql;
using cgKonst;
using cgPat;
using MessageBox = allebex.CGMsgBox;
using allebex;
using cgMbt;
using cgStr;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Export;
using Microsoft.Win32;
using Xceed.Wpf.DataGrid.Settings;
using System.Windows.Controls;

namespace sollelia.telvinia
   {
   public partial class DiaBankPaketListe : CGWindow
      {
      public DiaBankPaketListe()
         {
         // Builds the element tree from the XAML; named controls are null until it has run.
         this.InitializeComponent();
         }
      }
   }
