/*
 * Defines a window derived from CG.CGWindow; the constructor only loads the XAML layout.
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
    /// Interaction logic for DiaModule.xaml
    /// </summary>
    public partial class DiaModule : CG.CGWindow
    {
        public DiaModule()
        {
            // Turns the markup into live controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
