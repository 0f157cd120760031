/*
 * Defines a WPF Grid subclass whose constructor only calls the base Grid constructor.
 */
using System.Windows.Controls;

namespace allebex.garrevio
{
    public class diaCGBto : Grid
    {
        public diaCGBto()
            : base()
        { }
    }
}
