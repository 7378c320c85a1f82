namespace SolarRooftop.Modes.StringsMapping
{
    /// <summary>
    /// How strictly strings are wired; with StrictWiring the wiring type and string parameters
    /// are asked for before mapping.
    /// </summary>
    public enum StringMappingMode
    {
        Standard,
        StrictWiring
    }
}
