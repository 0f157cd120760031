/*
 * Defines three auto-expand choices, Off, Automatic and Manual, valued 0, 1 and 2 in declaration
 * order.
 */
using System.Xml.Serialization;

namespace allebex
{
    public enum CGAutoExpandMode
    {
        Off, Automatic, Manual
    }
}
