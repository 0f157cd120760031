/*
 * Turns keystrokes in NumPadGrid into WM_COMMAND messages posted to the window's own handle. After
 * rendering, the template's PART_Keyboard button is hidden and a PreviewKeyDown handler is
 * attached to the grid. While BOP0 is visible, plus and minus map to their command ids. Arrow keys
 * map to direction ids, with Shift and Control carried as flags in lParam.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using allebex;

namespace sollelia.VelmeTor
{
    /// <summary>
    /// Interaction logic for diaSchnellerfassung.xaml
    /// </summary>
    public partial class diaSchnellerfassung : CGWindow
    {
        const int WM_COMMAND = 0x0111;
        const int IDC_ARROW_LEFT = 0xDCBB;
        const int IDC_ARROW_RIGHT = 0xDCBC;
        const int IDC_ARROW_UP = 0xDCBD;
        const int IDC_ARROW_DOWN = 0xDCBE;
        const int IDC_BOP_PLUS = 0xDCBF;
        const int IDC_BOP_MINUS = 0xDCC0;

        const int FLAG_NEXTSEKTOR = 0x0001; // IDOK
        const int FLAG_NEXTTOOTH = 0x0002;

        public diaSchnellerfassung()
        {
            InitializeComponent();
            this.ContentRendered += new EventHandler(OnContentRendered);
        }

        protected void OnContentRendered(object Sender, EventArgs args)
        {
            if (Template != null)
            {
                Button but = Template.FindName("PART_Keyboard", this) as Button;
                if (but != null)
                {
                    but.Visibility = Visibility.Collapsed;
                }
            }
            // The handler is attached only after rendering, so keys pressed earlier are not
            // translated.
            this.NumPadGrid.PreviewKeyDown += new KeyEventHandler(this.OnPreviewKeyDownNumPadGrid);
        }

        protected void OnPreviewKeyDownNumPadGrid(object sender, KeyEventArgs e)
        {
            int flags = 0;
            int commandId = 0;

            if (this.BOP0.Visibility == Visibility.Visible)
            {
                if (e.Key == Key.Add || e.Key == Key.Subtract)
                {
                    // Plus and minus are posted with lParam 0, because flags are only set in the
                    // arrow branch below.
                    this.PostMessageToWindow(WM_COMMAND,
                                             e.Key == Key.Add ? IDC_BOP_PLUS : IDC_BOP_MINUS,
                                             flags);
                    e.Handled = true;
                }
            }
            if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
            {
                // Shift and Control can combine: holding both gives flags 3.
                if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0) flags |= FLAG_NEXTSEKTOR;
                if ((Keyboard.Modifiers & ModifierKeys.Control) != 0) flags |= FLAG_NEXTTOOTH;
                switch (e.Key)
                {
                    case Key.Left:  commandId = IDC_ARROW_LEFT;
                                    // A plain Left or Right with no modifier still moves to the
                                    // next sector when neither GridRezession nor Pad_monitor is
                                    // visible; for example, Left alone then posts IDC_ARROW_LEFT
                                    // with lParam 1.
                                    if ((flags == 0) && (this.GridRezession.Visibility != Visibility.Visible) && (this.Pad_monitor.Visibility != Visibility.Visible))
                                        flags |= FLAG_NEXTSEKTOR;
                                    break;
                    case Key.Right: commandId = IDC_ARROW_RIGHT; 
                                    if ((flags == 0) && (this.GridRezession.Visibility != Visibility.Visible) && (this.Pad_monitor.Visibility != Visibility.Visible))
                                        flags |= FLAG_NEXTSEKTOR;
                                    break;
                    // Up and Down get no default flag, so without Shift or Control they are not
                    // posted.
                    case Key.Up:    commandId = IDC_ARROW_UP; break;
                    case Key.Down:  commandId = IDC_ARROW_DOWN; break;
                }
                if (commandId != 0)
                {
                    // Arrow keys that end with flags 0 are not marked handled and pass on to
                    // normal WPF key processing.
                    if (flags != 0)
                    {
                        this.PostMessageToWindow(WM_COMMAND, commandId, flags);
                        e.Handled = true;
                    }
                }
            }
        }

        private void PostMessageToWindow(int nMessage, int wParam, int lParam)
        {
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            // PostMessage queues the message on the window's thread and returns without waiting
            // for it to be processed.
            PostMessage(hWnd, WM_COMMAND, wParam, lParam);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int PostMessage(IntPtr hwnd, int msg, int wParam, int lParam);
    }
}
