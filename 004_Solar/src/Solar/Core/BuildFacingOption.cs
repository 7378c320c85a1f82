/*
 * South, EastWest or SlopedRoof; South is value zero, so it is the default.
 */
namespace Solar.Core;

public enum BuildFacingOption
{
    South,
    EastWest,
    SlopedRoof
}
