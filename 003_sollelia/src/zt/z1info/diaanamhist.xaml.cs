/*
 * Code-behind for a WPF window that only loads its XAML content when constructed.
 */
using System.Windows;
using System.Windows.Markup;

namespace sollelia.zt.z1info
{
	public partial class DiaAnamHist : allebex.CGWindow
	{
		public DiaAnamHist()
		{
			this.InitializeComponent();
		}
	}
}
