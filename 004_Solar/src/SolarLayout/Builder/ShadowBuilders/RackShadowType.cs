namespace SolarLayout.Builder.ShadowBuilders
{
    /// <summary>
    /// Elevated structure shadow types
    /// </summary>
    public enum RackShadowType
    {
        /// <summary>
        /// Opens to the SOUTH
        /// </summary>
        South,
        /// <summary>
        /// Opens to the NORTH
        /// </summary>
        North,
        /// <summary>
        /// Single axis. Opens to SOUTH in the morning
        /// and switches to opening to the WEST
        /// in the afternoon
        /// </summary>
        SingleAxisSouth,
        /// <summary>
        /// Single axix. Opens completely to the EAST. 
        /// NO switching involved
        /// </summary>
        SingleAxisEast,
        /// <summary>
        /// Single axis. Opens completely to the WEST. NO switching
        /// </summary>
        SingleAxisWest
    }
}
