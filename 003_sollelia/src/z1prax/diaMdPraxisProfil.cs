/*
 * Declares a CG.CGWindow subclass whose only shown behaviour is loading its XAML layout on
 * construction.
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
    /// Interaction logic for diaMdPraxisProfil.xaml
    /// </summary>
    public partial class diaMdPraxisProfil : CG.CGWindow
    {
        public diaMdPraxisProfil()
        {
            // Builds the element tree from the markup before the window is shown.
            InitializeComponent();
        }
    }
}
