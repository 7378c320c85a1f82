/*
 * Low, Middle and High carry the values zero to two, in that order.
 */
namespace Solar.Core;

public enum BuildAccuracy
{
    Low,
    Middle,
    High,
}
