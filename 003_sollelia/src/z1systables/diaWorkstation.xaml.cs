/*
 * Restyles a preview area whenever the color picker changes. The handler reads four checkboxes,
 * applies a fixed palette for the first one checked or else builds one from the picked color, and
 * writes it into WPFInvScale's resources. It then rebuilds the border and progress brushes from
 * those resources and selects the text box's opening characters.
 */
using System.Windows;
using System.Windows.Controls;
using allebex;
using cgZISsqlstr;
using cgZISService;
using cgZIS; 
using TwainWpf;
using System.Xml.Serialization;
using System.Windows.Threading;
using System.Speech.Synthesis;
using Emoji.Wpf;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace sollelia.z1systables
{
	/// <summary>
	/// Interaktionslogik für diaWorkstation.xaml
	/// </summary>
	public partial class diaWorkstation : CGWindow
	{
		public diaWorkstation()
		{
			this.InitializeComponent();
		}
        private void WPFColor_ColorChanged(object sender, RoutedEventArgs e)
        {
			// Note: This method also gets called when InitializeComponent sets the default value
			if (WPFInvScale != null)
			{
				// A null IsChecked (indeterminate) counts as unchecked.
				bool CMSQuavidex1 = WPFCMS1.IsChecked.HasValue && WPFCMS1.IsChecked.Value;
				bool CMSQuavidex2 = WPFCMS2.IsChecked.HasValue && WPFCMS2.IsChecked.Value;
				bool CMSQuavidex3 = WPFCMS3.IsChecked.HasValue && WPFCMS3.IsChecked.Value;
				bool CMSQuavidex4 = WPFCMS4.IsChecked.HasValue && WPFCMS4.IsChecked.Value;
				bool disabled = !CMSQuavidex1 && !CMSQuavidex2 && !CMSQuavidex3 && !CMSQuavidex4;
				// The picker and progress control stay enabled only while no box is checked,
				// because only the final else branch uses WPFColor.Color.
				WPFColor.IsEnabled = disabled;
				VProgress.IsEnabled = disabled;
				// Boxes are tested in order, so the lowest-numbered checked box wins; e.g. with
				// boxes 2 and 4 checked, palette 2 is applied.
				if (CMSQuavidex1) { ColorUtilities.SetColorResourcesQuavidex1(WPFInvScale.Resources); }
				else if (CMSQuavidex2) { ColorUtilities.SetColorResourcesQuavidex2(WPFInvScale.Resources); }
				else if (CMSQuavidex3) { ColorUtilities.SetColorResourcesQuavidex3(WPFInvScale.Resources); }
				else if (CMSQuavidex4) { ColorUtilities.SetColorResourcesQuavidex4(WPFInvScale.Resources); }
				else { ColorUtilities.SetColorResources(WPFInvScale.Resources, WPFColor.Color); }
				// Brushes are built after the palette is written so they take its new colors;
				// FindResource throws if a key is missing.
				VBorder.BorderBrush = new SolidColorBrush((Color)WPFInvScale.FindResource("CGMBlue"));
				VProgress.BorderBrush = new SolidColorBrush((Color)WPFInvScale.FindResource("CGMGray2"));
				VTextBox.SelectionStart = 0;
				VTextBox.SelectionLength = 26;
				VTextBox.Focus();
			}
		}

	}
}
