// Only imported (z1systables/diaZISnet). Declared in this part: an assembly carries no empty namespace.
namespace allebex.Wrappers
{
}
