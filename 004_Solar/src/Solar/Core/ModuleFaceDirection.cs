/*
 * North or South facing; North is zero, so it is the default.
 */
namespace Solar.Core;

public enum ModuleFaceDirection
{
    North,
    South,
}
