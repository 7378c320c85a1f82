/*
 * Values start at one; each member carries a matching Description attribute text.
 */
using System.ComponentModel;

namespace Solar.Core;

public enum SurroundingTerrain
{
    [Description("Smooth")]
    Smooth = 1,
    [Description("Rugged")]
    Rugged = 2
}
