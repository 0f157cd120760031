using System.Windows;
using System.Windows.Controls;
using MessageBox = allebex.CGMsgBox;
using allebex;
using cgInit;
using cgPat;
using cgSql;
using cgKonst;
using cgReport;

namespace sollelia.nortafen.N06_Fibu_Intervall
    {
   /// <summary>
   /// Fibu Intervallauszug ab 2.0
   /// Summenliste fuer die Fibu ueber ein wählbaren Zeitraum 
   /// </summary>
   public partial class diaFibu201 : CGWindow
        {
      public diaFibu201()
            {
            // Creates the XAML controls. MODUS, Von, Bis and the check boxes are null before this
            // call.
            InitializeComponent();
            }
      }
   }
