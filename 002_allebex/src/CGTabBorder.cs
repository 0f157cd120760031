using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// The place in a window's template (PART_TabBorder) that takes the index marker as its Child.
    /// </summary>
    public class CGTabBorder : Decorator
    {
    }
}
