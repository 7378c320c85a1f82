/*
 * Bit flags that combine; for example, StringEntry|CableTrayCorner is 9, and None is zero.
 */
using System;

namespace Solar.Core.Classes;

[Flags]
public enum JunctionTypes
{
    None = 0,
    StringEntry = 1,
    StringExit = 2,
    CableTrayCrossing = 4,
    CableTrayCorner = 8,
    CableTrayBend = 16,
    DilatationPoints = 32

}
