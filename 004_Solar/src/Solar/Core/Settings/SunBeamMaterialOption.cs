namespace Solar.Core.Settings {
	/// <summary>
	/// Option for the Sunbeam calculator material - none, standard or black.
	/// </summary>
	public enum SunBeamMaterialOption {

		/// <summary>
		/// None is zero and is the default when no material is chosen.
		/// </summary>
		None,
		Standard,
		Black
	}
}
