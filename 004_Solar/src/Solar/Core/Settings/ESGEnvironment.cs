namespace Solar.Core.Settings {
	#region enum: ESGEnvironment
	/// <summary>
	/// Enumeration of ESG Environment
	/// It is used for Wind-Directed Rain Index checking
	/// </summary>
	public enum ESGEnvironment {
		/// <summary>
		/// Invalid value.
		/// </summary>
		None = 0,
		/// <summary>
		/// Environment classes for the wind-directed rain index check; zero is reserved for the
		/// invalid value.
		/// </summary>
		Windswept = 1,
		Normal = 2,
		Sheltered = 3
	}
	#endregion
}
