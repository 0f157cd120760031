// Names that files only import (using lines, alias and using-static targets); nothing is called on them.
namespace allebex
{
    public static class CGMsgBox
    {
    }

    public static class CGMessageBox
    {
    }

    public static class cgstatlog
    {
    }

    public static class Class1
    {
    }
}

namespace allebex.Global
{
    public static class GlobalHelferlein
    {
    }
}

namespace allebex.Printerman
{
}

namespace renbedex
{
}

namespace calnera
{
}
