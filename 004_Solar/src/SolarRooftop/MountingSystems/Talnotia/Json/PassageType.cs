namespace SolarRooftop.MountingSystems.Talnotia.Json
{
    /// <summary>
    /// Reflects attachment pile types.
    /// </summary>
    public enum PassageType
    {
        /// <summary>
        /// None is zero and is the default when no passage type is set.
        /// </summary>
        None = 0,
        T,
        B
    }
}
