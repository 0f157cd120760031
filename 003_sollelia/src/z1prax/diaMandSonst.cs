/*
 * A window based on CG.CGWindow; its constructor does nothing beyond loading the XAML layout.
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
    /// Interaction logic for diaMandSonst.xaml
    /// </summary>
    public partial class diaMandSonst : CG.CGWindow
    {
        public diaMandSonst()
        {
            // Creates the controls declared in the markup and wires their named fields.
            InitializeComponent();
        }
    }
}
