// Stand-in for WPFMediaKit's VideoCaptureElement (not served here). No capture device is opened,
// so there is no picture and no device property page.
using System.Windows;

namespace WPFMediaKit.DirectShow.Controls
{
    public class VideoCaptureElement : FrameworkElement
    {
        public void ShowPropertyPage()
        {
        }
    }
}
