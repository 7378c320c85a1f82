/*
 * Categories zero to five, each tagged with a Description such as TC0; interpolated strings
 * without placeholders are constants, as attribute arguments require.
 */
using System.ComponentModel;

namespace Solar.Core;

public enum TerrainCategory
{
    [Description($"TC0")]
    TerrainCategory0,
    [Description($"TC1")]
    TerrainCategory1,
    [Description($"TC2")]
    TerrainCategory2,
    [Description($"TC3")]
    TerrainCategory3,
    [Description($"TC4")]
    TerrainCategory4,
    [Description($"TC5")]
    TerrainCategory5
}
