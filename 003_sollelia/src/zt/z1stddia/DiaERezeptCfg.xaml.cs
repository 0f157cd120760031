/*
 * Window on allebex.CGWindow whose code-behind only loads its XAML layout.
 */
using CefSharp; 
using CefSharp.SchemeHandler;

using System.Windows;
using System.Windows.Controls;
using allebex;
using vb2cs_shared;
using System.Xml.Serialization;


namespace sollelia.zt.z1stddia
{
	public partial class DiaERezeptCfg : allebex.CGWindow
	{
		public DiaERezeptCfg()
		{
			// Creates the XAML-declared controls so later code can reach them by name.
			InitializeComponent();
		}
	}
}
