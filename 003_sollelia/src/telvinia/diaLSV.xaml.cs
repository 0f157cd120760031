/*
 * Window derived from CGWindow; its constructor only loads the XAML layout, with no other setup.
 */
using System.Windows;
using MahApps.Metro.Controls;
using cgInit;
using cgSql;
using cgKonst;
using cgPat;
using cgMbt;
using System.Windows.Controls;
using MessageBox = allebex.CGMsgBox;
using allebex;

namespace sollelia.telvinia
   {
   public partial class diaLSV : CGWindow
      {
      public diaLSV()
         {
         InitializeComponent();
         }
      }
   }
