/*
 * Window derived from CGWindow whose only code is the constructor that builds its XAML layout.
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
using cgUms;

namespace sollelia.z1prax
{
	/// <summary>
	/// Interaktionslogik für diaMandArzt.xaml
	/// </summary>
	public partial class diaMandArzt : CGWindow
	{
		public diaMandArzt()
		{
			// Creates the XAML-declared controls, so they are only usable once this call has run.
			this.InitializeComponent();
		}
	}
}
