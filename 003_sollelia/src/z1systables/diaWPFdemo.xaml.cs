using System;
using System.Windows;
using System.Windows.Controls;
using allebex;
using System.Globalization; // local culture info
using Emoji.Wpf; // for emoji (requires .NET provide a font fallback list with an appropriate font for emoji like Segoe UI Emoji)
using System.Windows.Media; // For visual tree helper
using Xceed.Wpf.DataGrid;
using System.Windows.Input;

namespace sollelia.z1systables
{
	public partial class DiaWPFDemo : CGWindow
	{
		public DiaWPFDemo()
		{
			this.InitializeComponent();
		}
        /// <summary>
        /// Wired to every DataCell through a style, so the sender is the cell that is ending its
        /// edit.
        /// </summary>
        private void CellEditEndingHandler(Object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
        {
			DataCell dc = sender as DataCell;
			if (dc != null)
			{
				// Field2 is the editor TextBox from the column's edit template.
				CGLTextBox TB = CGHelper.FindChild<CGLTextBox>(dc, "Field2");
			}
		}
		private void RowEditEndingHandler(Object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
		{

		}
		private void LostKeyboardFocusHandler(Object sender, KeyboardFocusChangedEventArgs e)
		{

		}
		private void ColorPicker_ColorChanged(Object sender, RoutedEventArgs e)
		{

		}



	}
}
