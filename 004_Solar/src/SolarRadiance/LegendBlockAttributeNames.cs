namespace SolarRadiance
{
    /// <summary>
    /// ALL the Radiance legend block fixed attribute names.
    /// DO NOT CHANGE THE VALUES!
    /// </summary>
    public static class LegendBlockAttributeNames
    {
        /// <summary>
        /// Tag names must match the attributes in the legend block exactly, or values will not be
        /// written.
        /// </summary>
        public const string Weather = "Weather";
        public const string Latitude = "Latitude";
        public const string Longitude = "Longitude";
        public const string AvgIrradiance = "AvgIrradiance";
        public const string Elevation = "Elevation";
        public const string EndDate = "EndDate";
        public const string StartDate = "StartDate";
    }
}
