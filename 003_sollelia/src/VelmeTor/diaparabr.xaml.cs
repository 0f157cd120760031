/*
 * A CGWindow whose code-behind only loads its XAML content through InitializeComponent, adding no
 * logic of its own.
 */
using System.Windows;

using allebex;
using cgMeldung;
using static cgMeldung.Meldungen;

namespace sollelia.VelmeTor
{
    /// <summary>
    /// Interaktionslogik für diaParAbr.xaml
    /// </summary>
    public partial class diaParAbr : CGWindow
    {
        public diaParAbr()
        {
            this.InitializeComponent();
        }
	}
}
