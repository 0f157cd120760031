/*
 * Declares a callback that takes one string and returns any object.
 */
namespace allebex
{
    public delegate object CGBitmapImageConverterCallback(string str);
}
