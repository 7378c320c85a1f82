namespace Solar.Core.Radiance {
	/// <summary>
	/// Enumeration of different types of simulation.
	/// Can be simulation with PV modules or just with the surfaces
	/// </summary>
	public enum SimulationMode {
		/// <summary>
		/// Simulation on the surfaces only
		/// </summary>
		Surface,
		/// <summary>
		/// Simulation with PV modules
		/// </summary>
		Modules
	}
}
