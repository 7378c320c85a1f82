/*
 * Landscape and Portrait, each also in an EW variant; Landscape is zero.
 */
namespace Solar.Core;

public enum CompassOrientation
{
    Landscape,
    Portrait,
    LandscapeEW,
    PortraitEW
}
