/*
 * Code-behind for a WPF window; construction only loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Markup;
using Microsoft.Win32;
using Emoji.Wpf;

namespace sollelia.zt.z1info
{
	public partial class DiaAnamConf : allebex.CGWindow
	{
		public DiaAnamConf()
		{
			this.InitializeComponent();
		}
	}
}
