/*
 * A WPF grid whose layout is declared entirely in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using CefSharp.Wpf;

namespace sollelia.z1todo
{
	/// <summary>
	/// Interaktionslogik für diaPSPPatient.xaml
	/// </summary>
	public partial class diaPSPPatient : Grid, System.Windows.Markup.IComponentConnector
	{
		public diaPSPPatient()
		{
			// Builds the XAML-declared children when the grid is created.
			this.InitializeComponent();
		}
	}
}
