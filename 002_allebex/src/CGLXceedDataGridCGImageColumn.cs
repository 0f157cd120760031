/*
 * Adds a string dependency property named Module to an Xceed DataGrid column. The static
 * constructor registers ModuleProperty once for the type, and the CLR property reads and writes
 * through GetValue and SetValue.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;


namespace allebex
{
    [Description("Xceed DatGrid Image Column")]
    public partial class CGLXceedDataGridCGImageColumn : Column
    {
        // ------------------------------------------------------
        static CGLXceedDataGridCGImageColumn ()
        {
            // Registered without metadata, so Module reads as null until a value is set.
            ModuleProperty = DependencyProperty.Register ("Module", typeof (string), typeof (CGLXceedDataGridCGImageColumn));
        }
        // ------------------------------------------------------
        public string Module
        {
            set
            {
                SetValue(ModuleProperty, value);
            }
            get
            {
                return (string)GetValue(ModuleProperty);
            }
        }
    }
}
