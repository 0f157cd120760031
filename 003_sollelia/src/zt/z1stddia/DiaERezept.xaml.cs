/*
 * Window on allebex.CGWindow; the code-behind only loads the XAML, so its controls come from the
 * markup and the base class.
 */
using CefSharp; 
using CefSharp.SchemeHandler;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.Windows.Threading;
using allebex;
using vb2cs_shared;
using System.Xml.Serialization;


namespace sollelia.zt.z1stddia
{
	/// <summary>
	/// Interaction logic for DiaERezept.xaml
	/// </summary>
	public partial class DiaERezept : allebex.CGWindow
	{
		public DiaERezept()
		{
			// Creates the controls declared in the XAML and hooks up any event handlers named
			// there.
			InitializeComponent();
		}
	}
}
