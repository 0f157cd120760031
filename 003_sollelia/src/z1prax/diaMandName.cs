/*
 * Defines a window derived from CG.CGWindow whose constructor just loads its XAML layout.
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
    /// Interaction logic for diaMandName.xaml
    /// </summary>
    public partial class diaMandName : CG.CGWindow
    {
        public diaMandName()
        {
            // Loads the markup and creates the window's named controls.
            InitializeComponent();
        }
    }
}
