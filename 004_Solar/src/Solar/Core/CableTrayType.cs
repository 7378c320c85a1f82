/*
 * Roof, Indoor or Outdoor tray; Roof is zero, so it is the default.
 */
namespace Solar.Core;

public enum CableTrayType
{
    Roof,
    Indoor,
    Outdoor,
}
