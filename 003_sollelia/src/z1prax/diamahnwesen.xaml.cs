/*
 * Window derived from CGWindow whose content is defined entirely in its XAML markup.
 */
using System.IO;
using cgf = cgfunc.cgImplFunc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using allebex;
using z1fraggw3;
using Path = System.IO.Path;
using MessageBox = allebex.CGMessageBox;
using cgfunc.htmlhm;

namespace sollelia.z1prax
{
	/// <summary>
	/// Interaktionslogik für diaMahnwesen.xaml
	/// </summary>
	public partial class diaMahnwesen : CGWindow
	{
		public diaMahnwesen()
		{
			// Builds that markup, so named controls exist only after this call returns.
			InitializeComponent();
		}
	}
}
