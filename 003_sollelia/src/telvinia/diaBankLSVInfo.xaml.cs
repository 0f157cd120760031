/*
 * Window derived from CGWindow whose constructor only loads its XAML layout, so everything it
 * shows is set in the markup.
 */
using System.Windows;
using allebex;
using MahApps.Metro.Controls;
using cgInit;
using cgSql;
using cgKonst;
using MessageBox = allebex.CGMsgBox;
using System.Windows.Controls;

namespace sollelia.telvinia
{
   public partial class DiaBankLsvInfo : CGWindow
      {
      public DiaBankLsvInfo()
         {
         InitializeComponent();
         }
      }
   }
