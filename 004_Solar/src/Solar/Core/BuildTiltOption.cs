/*
 * Tilt choices; Unknown is zero, so an unset value reads Unknown.
 */
namespace Solar.Core;
public enum BuildTiltOption
{
    Unknown,
    HorizontalTilt,
    FixedTilt,
    FixedTiltAndRowDistance,
}
