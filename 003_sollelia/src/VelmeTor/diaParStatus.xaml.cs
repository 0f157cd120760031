/*
 * Scrolls the window's ContentScroller to the bottom when told to through a Win32 message. Once
 * content has rendered, a hook is attached to the window's message source. A WM_COMMAND whose
 * wParam equals COND_SCROLLTO_BOTTOM triggers a conditional scroll. The hook is removed when the
 * window closes.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using CGS;
using allebex;

namespace sollelia.VelmeTor
{
    /// <summary>
    /// Interaction logic for diaPARstatus.xaml
    /// </summary>
    public partial class diaParStatus : CGWindow
    {
        const int WM_COMMAND = 0x0111;
        const int COND_SCROLLTO_BOTTOM = 0xAAAA;
        protected HwndSource m_hWndSource;

        public diaParStatus()
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // The handle is zero until the window has a native source, so the hook is attached
            // here rather than in the constructor; a zero handle leaves the window without the
            // hook.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            if (hWnd != IntPtr.Zero)
            {
                m_hWndSource = HwndSource.FromHwnd(hWnd);
                if (m_hWndSource != null)
                {
                    m_hWndSource.AddHook(MsgHook);
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            if (m_hWndSource != null)
                m_hWndSource.RemoveHook(MsgHook);
            base.OnClosed(e);
        }

        protected IntPtr MsgHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            if (msg == WM_COMMAND)
            {
                // Other WM_COMMAND values are left unhandled, and zero is returned in every case.
                if (wParam.ToInt32() == COND_SCROLLTO_BOTTOM)
                {
                    this.CondScrollToBottom();
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }

        protected void CondScrollToBottom()
        {
            // Scrolls only when the content is taller than the viewport; for example, an extent of
            // 300 in a viewport of 400 leaves the position unchanged.
            if (ContentScroller.ExtentHeight > ContentScroller.ViewportHeight)
            {
                ContentScroller.ScrollToBottom();
            }
        }
    }
}
