/*
 * Adds a Win32 message hook once the window's content has rendered, so a WM_COMMAND sent to this
 * window can switch the Schema list between single and multiple selection. The hook is removed
 * when the window closes.
 */
namespace sollelia.z1ipa
{
	using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using allebex;
    using CefSharp;

    public partial class diaQiagen
    {

		public diaQiagen()
        {
            InitializeComponent();
		}

		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);

			// The handle is nonzero only once the native window exists, and OnContentRendered runs
			// after that.
			var hwnd = new WindowInteropHelper(this).Handle;
			if (hwnd != IntPtr.Zero)
			{
				m_hWndSource = HwndSource.FromHwnd(hwnd);
				m_hWndSource.AddHook(MsgHook);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			if (m_hWndSource != null)
			{
				m_hWndSource.RemoveHook(MsgHook);
			}
			base.OnClosed(e);
		}

		protected IntPtr MsgHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
		{
			// An lParam equal to the multiple value gives Multiple, and any other value gives
			// Single.
			if (msg == WM_COMMAND &&
				wParam.ToInt32() == COMMAND_CHANGETEETHSELECTIONMODE)
			{
				// Switch selection mode by sending a request from outside the CGListView.
				Schema.SelectionMode = (lParam.ToInt32() == (Int32)CGListViewSelectionMode.multiple) ?
					SelectionMode.Multiple : // single click select/unselect item
					SelectionMode.Single;    // only one item selected at a time
				handled = true;
			}
			return IntPtr.Zero;
		}

		protected HwndSource m_hWndSource;

		const Int32 WM_COMMAND = 0x0111;
		/// <summary>
		/// Compared with the WM_COMMAND wParam to pick out the selection-mode request.
		/// </summary>
		const Int32 COMMAND_CHANGETEETHSELECTIONMODE = 0xAAAB;
    }

}
