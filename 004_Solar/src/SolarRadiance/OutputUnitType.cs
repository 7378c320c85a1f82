namespace SolarRadiance
{
	/// <summary>
	/// Simulation output unit type.
	/// </summary>
	public enum OutputUnitType
    {
        /// <summary>
        /// Irradiance, Wh/m².
        /// </summary>
        SolarIrradiance,
        /// <summary>
        /// Illuminance, lux (lx)
        /// </summary>
        Illumiance
    }
}
