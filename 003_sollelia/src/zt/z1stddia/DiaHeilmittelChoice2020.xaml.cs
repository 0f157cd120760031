/*
 * Window on allebex.CGWindow; its constructor only loads the controls declared in the matching
 * XAML.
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
	public partial class DiaHeilmittelChoice2020 : allebex.CGWindow
	{
		public DiaHeilmittelChoice2020()
		{
			// Must run before any named control from the XAML is touched.
			InitializeComponent();
		}
	}
}
