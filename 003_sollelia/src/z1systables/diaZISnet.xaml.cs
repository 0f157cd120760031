/*
 * A window whose code-behind only loads its XAML-defined layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using System.Net.Sockets;
using cgZISsqlstr;
using cgZIS; 
using cgZISService;
using allebex.Wrappers;
using cgZISconstants;

namespace sollelia.z1systables
{
	public partial class diaZISnet : CGWindow
	{
		public diaZISnet()
		{
			this.InitializeComponent();
		}
	}
}
