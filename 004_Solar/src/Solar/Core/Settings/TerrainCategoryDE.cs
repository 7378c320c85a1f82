using System.ComponentModel;

namespace Solar.Core.Settings
{
    /// <summary>
    /// Terrain category for Germany
    /// </summary>
    public enum TerrainCategoryDE
#pragma warning disable CA1027 // Mark enums with FlagsAttribute
    {
        /// <summary>
        /// Values run from zero in order; the Description text is what the UI shows, and inserting
        /// a member shifts later values.
        /// </summary>
        [Description("Terrain category 1")]
        TerrainCategory1 = 0,
        [Description("Terrain category Coast (1-2)")]
        TerrainCategory12,
        [Description("Terrain category 2")]
        TerrainCategory2,
        [Description("Terrain category (2-3)")]
        TerrainCategory23,
        [Description("Terrain category 3")]
        TerrainCategory3,
        [Description("Terrain category 4")]
        TerrainCategory4
    }
#pragma warning restore CA1027 // Mark enums with FlagsAttribute
}
