// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit): DateTimePicker, WPF's own DatePicker.
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public class DateTimePicker : DatePicker
    {
    }
}
