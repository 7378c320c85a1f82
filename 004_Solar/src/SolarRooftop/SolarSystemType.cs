namespace SolarRooftop
{
	/// <summary>
	/// Temporary implementation. Types of solar system.
	/// </summary>
	public enum SolarSystemType
	{
		/// <summary>
		/// Rooftop solar system.
		/// </summary>
		Rooftop,
		/// <summary>
		/// Ground based solar system.
		/// </summary>
		GroundMount
	}
}
