namespace Solar.Core.Settings {
	/// <summary>
	/// Supported by Sunbeam supplier 2.0 data format country codes for each language.
	/// </summary>
	public enum SunbeamCountryCode {
		/// <summary>
		/// Input/selection option for the currently selected country code is not one of the supported ones.
		/// Halts formation of order csv file because we do not have an option for the national tariff for this country code.
		/// </summary>
		Unknown,
		/// <summary>
		/// Netherlands.
		/// </summary>
		Netherlands,
		/// <summary>
		/// Belgium.
		/// </summary>
		Belgium,
		/// <summary>
		/// Finland.
		/// </summary>
		Finland,
		/// <summary>
		/// Sweden.
		/// </summary>
		Sweden,
		/// <summary>
		/// Poland.
		/// </summary>
		Poland,
		/// <summary>
		/// Switzerland.
		/// </summary>
		Switzerland
	}
}
