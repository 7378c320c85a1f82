/*
 * A two-way choice where Down holds value zero and Up holds one.
 */
namespace Solar.Core;

public enum DirectionStringMapping
{
    Down, //Default
    Up
}
