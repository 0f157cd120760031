/*
 * Window derived from CGWindow; its layout comes from XAML and the constructor adds no logic.
 */
using System.IO;
using cgUms;
using cgf = cgfunc.cgImplFunc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using allebex;
using Path = System.IO.Path;
using MessageBox = allebex.CGMessageBox;
using z1fraggw3;

namespace sollelia.z1prax
{
	/// <summary>
	/// Interaktionslogik für diaMandant.xaml
	/// </summary>
	public partial class diaMandant : CGWindow
	{
		public diaMandant()
		{
			// Loads the XAML layout; any code that touches named controls must run after this
			// line.
			this.InitializeComponent();
		}	
	}
}
