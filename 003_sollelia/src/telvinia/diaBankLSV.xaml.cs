/*
 * Code-behind for a WPF window derived from CGWindow; all its constructor does is load its XAML
 * layout.
 */
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Data.Entity;
using Microsoft.Win32;

using MahApps.Metro.Controls;
using cgKonst;
using cgArgs;
using cgSql;
using cgMbt;
using MessageBox = allebex.CGMsgBox;
using allebex;

namespace sollelia.telvinia
   {
   public partial class diaBankLSV : CGWindow
      {

      public diaBankLSV()
         {
         // Loads the paired XAML; named elements stay null until this returns.
         InitializeComponent();
         }
      } // public partial class diaBankLSV : CGWindow
   } // namespace sollelia.telvinia
