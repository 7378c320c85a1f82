/*
 * Portrait or Landscape roof orientation; Portrait is value zero, so it is the default.
 */
namespace Solar.Core;

public enum RoofOrientation
{
    Portrait,
    Landscape
}
