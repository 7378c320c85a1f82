/*
 * Names the summary palette's tabs; every value after None is one more than its tab index.
 */
namespace SolarRooftop.Palettes
{
    public enum SummaryPaletteTab
    {
        /// <summary>
        /// Means no tab was asked for; it opens the Modules tab.
        /// </summary>
        None,
        Modules,
        Racks,
        AC,
    }
}
