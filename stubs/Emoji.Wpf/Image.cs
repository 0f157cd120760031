// Stand-in for Emoji.Wpf's Image (not served here). allebex's CGImage reads the flag tables below
// by reflection; without the library's flag drawings they are empty, so a flag draws nothing.
using System.Windows;

namespace Emoji.Wpf
{
    public class Image : System.Windows.Controls.Image
    {
        private static readonly ResourceDictionary m_win10_flags = new ResourceDictionary();
        private static readonly ResourceDictionary m_win11_flags = new ResourceDictionary();
    }
}
