// Stand-in for Emoji.Wpf's TextBlock (not served here): WPF's TextBlock shows the emoji through
// the system's font fallback.
namespace Emoji.Wpf
{
    public class TextBlock : System.Windows.Controls.TextBlock
    {
    }
}
