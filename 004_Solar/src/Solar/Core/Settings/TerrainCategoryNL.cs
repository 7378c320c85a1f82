/*
 * Terrain categories for the Netherlands, with explicit values 0 to 2. These are list positions,
 * not the category numerals shown in the Descriptions.
 */
using System.ComponentModel;

namespace Solar.Core.Settings
{
    /// <summary>
    /// Terrain category for Netherlands
    /// </summary>
    public enum TerrainCategoryNL
#pragma warning disable CA1027 // Mark enums with FlagsAttribute
    {
        [Description("Terrain category 0 (Sea/Coast)")]
        Sea = 0,
        [Description("Terrain category II (Country)")]
        CountryTerrain = 1,
        [Description("Terrain category III (Town)")]
        TownTerrain = 2
    }
#pragma warning restore CA1027 // Mark enums with FlagsAttribute
}
