/*
 * Slider subclass that adds no members of its own.
 */
using System.Windows.Controls;

namespace allebex
{
    public class CGSlider : Slider
    {
    }
}
