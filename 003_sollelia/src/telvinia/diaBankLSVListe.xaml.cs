/*
 * Code-behind for a WPF window derived from CGWindow; the constructor only builds the element tree
 * from XAML, so nothing else happens when the window is created.
 */
using System.Windows;
using MahApps.Metro.Controls;
using cgInit;
using cgSql;
using cgKonst;
using cgPat;
using cgMbt;
using Microsoft.Win32;
using System.IO.Packaging;
using System.Net.Mime;
using System.Windows.Controls.Primitives;
using MessageBox = allebex.CGMsgBox;
using allebex;
using System.Windows.Controls;

namespace sollelia.telvinia
   {
   using System.Windows;
   using System.Windows.Controls;

   using cgArgs;
   using cgInit;
   using cgKonst;
   using cgPat;
   using cgSql;
   using cgXpr;
   using cgFind;

   using MessageBox = CGMsgBox;

   public partial class DiaBankLsvListe : CGWindow
      {
      public DiaBankLsvListe()
         {
         // Generated from the XAML; it must run before any code touches named elements.
         InitializeComponent();
         }
      }
   }
