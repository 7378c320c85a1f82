/*
 * Clockwise is zero; the two NonClockwise variants follow as one and two.
 */
namespace Solar.Core;

public enum CompassAzimuthType
{
    Clockwise,
    NonClockwise1,
    NonClockwise2,
}
