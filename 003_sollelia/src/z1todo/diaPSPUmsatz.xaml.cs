/*
 * A WPF grid control whose content is defined only by its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using CefSharp.Wpf;

namespace sollelia.z1todo
{
	/// <summary>
	/// Interaktionslogik für diaPSPUmsatz.xaml
	/// </summary>
	public partial class diaPSPUmsatz : Grid, System.Windows.Markup.IComponentConnector
	{
		public diaPSPUmsatz()
		{
			// Loads the XAML layout so its named elements exist.
			this.InitializeComponent();
		}
	}
}
