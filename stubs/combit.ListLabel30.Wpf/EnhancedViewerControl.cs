// Stand-in for combit List & Label's WPF preview control (not served here). No report engine: the
// control keeps the settings it is given and has no pages.
using System.Windows.Controls;

namespace combit.Reporting.Wpf
{
    public class EnhancedViewerControl : Control
    {
        public int PageCount { get; }

        public int CurrentPage { get; set; }

        public double Zoom { get; set; } = 1;

        public bool ShowThumbnails { get; set; }

        public bool ShowToolBar { get; set; }
    }
}
