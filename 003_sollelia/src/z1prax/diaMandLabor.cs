/*
 * Declares two windows derived from CG.CGWindow. The only code shown for either is a constructor
 * that loads that window's XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Xaml ;
using System.Windows.Markup;


using CG = allebex;

namespace sollelia.z1prax
{
    /// <summary>
    /// Interaction logic for diaMandLabor.xaml
    /// </summary>
    public partial class diaMandLabor : CG.CGWindow
    {
        public diaMandLabor()
        {
            // Builds the controls from the markup; any code that touches a named control must run
            // after this call.
            InitializeComponent();
        }

    }

    /// <summary>
    /// Interaction logic for DiaMandLaborVdds.xaml
    /// </summary>
    public partial class DiaMandLaborVdds : CG.CGWindow
    {
        public DiaMandLaborVdds()
        {
            // Same setup as above: without this call the window would open with no controls.
            InitializeComponent();
        }
    }
}
