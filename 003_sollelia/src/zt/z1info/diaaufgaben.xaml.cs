/*
 * WPF window code-behind; the constructor only loads the paired XAML markup.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls; 
using Microsoft.Win32;
using Emoji.Wpf;

namespace sollelia.zt.z1info
{
	public partial class diaAufgaben : allebex.CGWindow
	{
		public diaAufgaben()
		{
			// Named XAML elements stay null until this call builds them.
			this.InitializeComponent();
		}
	}
}
