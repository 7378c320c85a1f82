/*
 * Terrain categories shared by the UK and Ireland: Sea is 0, CountryTerrain 1 and TownTerrain 2,
 * the same names and values as the NL enum.
 */
using System.ComponentModel;

namespace Solar.Core.Settings
{
    /// <summary>
    /// Terrain category for UK and Ireland
    /// </summary>
    public enum TerrainCategoryUK_IE
#pragma warning disable CA1027 // Mark enums with FlagsAttribute
    {
        [Description("Terrain category Sea")]
        Sea = 0,
        [Description("Terrain category Country")]
        CountryTerrain = 1,
        [Description("Terrain category Town")]
        TownTerrain = 2
    }
#pragma warning restore CA1027 // Mark enums with FlagsAttribute
}
