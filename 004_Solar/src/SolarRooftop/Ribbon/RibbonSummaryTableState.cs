namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The ribbon's view of the summary table palette. The palette is not part of this build, so
    /// there is no state to follow yet.
    /// </summary>
    internal static class RibbonSummaryTableState
    {
        public static void Init()
        {
        }

        public static void Update()
        {
        }
    }
}
