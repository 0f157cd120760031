/*
 * Window derived from CGWindow; the constructor only builds the layout declared in XAML.
 */
using System.IO;
using cgf = cgfunc.cgImplFunc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using allebex;
using Path = System.IO.Path;
using MessageBox = allebex.CGMessageBox;
using z1fraggw3;

using z1praxview;

namespace sollelia.z1prax
{
	/// <summary>
	/// Interaktionslogik für diaMandBank.xaml
	/// </summary>
	public partial class diaMandBank : CGWindow
	{
		public diaMandBank()
		{
			// Builds the XAML content; named controls stay unset until this call completes.
			this.InitializeComponent();
		}		
	}
}
