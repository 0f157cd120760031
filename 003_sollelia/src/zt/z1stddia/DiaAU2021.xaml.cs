/*
 * Window built on allebex.CGWindow; its own code only loads the layout declared in the matching
 * XAML markup.
 */
using CefSharp; 
using CefSharp.SchemeHandler;

using System.Windows;
using System.Windows.Controls;
using allebex;
using vb2cs_shared;
using System.Xml.Serialization;

using Application = System.Windows.Application;


namespace sollelia.zt.z1stddia
{
	public partial class DiaAU2021 : allebex.CGWindow
	{
		public DiaAU2021()
		{
			// Named XAML elements stay null until this call has run.
			InitializeComponent();
		}
	}
}
