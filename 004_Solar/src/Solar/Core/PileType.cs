/*
 * Single or Double pile; Double has the value one.
 */
namespace Solar.Core;

public enum PileType
{
    Single, //Default
    Double,
}
