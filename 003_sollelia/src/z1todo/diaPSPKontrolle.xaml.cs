/*
 * A WPF grid whose whole layout comes from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using CefSharp.Wpf;

namespace sollelia.z1todo
{
	/// <summary>
	/// Interaktionslogik für diaPSPKontrolle.xaml
	/// </summary>
	public partial class diaPSPKontrolle : Grid, System.Windows.Markup.IComponentConnector
	{
		public diaPSPKontrolle()
		{
			// Loads the child elements declared in the XAML.
			this.InitializeComponent();
		}
	}
}
