/*
 * Declares the Module dependency property identifier of the image column.
 */
using System.Windows;

namespace allebex
{
    public partial class CGLXceedDataGridCGImageColumn
    {
        public static readonly DependencyProperty ModuleProperty;
    }
}
