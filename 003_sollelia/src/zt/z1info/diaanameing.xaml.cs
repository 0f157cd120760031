/*
 * WPF window code-behind whose constructor just builds the window from its paired XAML.
 */
using System.Windows;
using System.Windows.Markup;

namespace sollelia.zt.z1info
{
	public partial class DiaAnamEing : allebex.CGWindow
	{
		public DiaAnamEing()
		{
			this.InitializeComponent();
		}
	}
}
