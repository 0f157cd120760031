/*
 * Code-behind for a WPF window derived from CGWindow; creating it only loads the layout declared
 * in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MahApps.Metro.Controls;
using cgInit;
using cgSql;
using cgKonst;
using cgPat;
using cgMbt;
using MessageBox = allebex.CGMsgBox;
using allebex;
using System.IO.Packaging;
using Microsoft.Win32;
using OpenXmlPowerTools;
using System.Net.Mime;
using cgArgs;

namespace sollelia.telvinia
   {
   public partial class diaBankUEW : CGWindow
      {
      public diaBankUEW()
         {
         // Must come first; the controls named in the markup exist only after it.
         InitializeComponent();
         }
      }
   } // namespace sollelia.telvinia
