namespace Solar.Core.Settings {
	/// <summary>
	/// Supported by Sunbeam supplier 2.0 data format language codes.
	/// </summary>
	public enum SunbeamLanguageCode {
		/// <summary>
		/// Input/selection option for the currently selected language code is not one of the supported ones.
		/// Halts formation of order csv file as the supported values are the only acceptable for the 2.0 data format.
		/// </summary>
		Unknown,
		/// <summary>
		/// English.
		/// </summary>
		English,
		/// <summary>
		/// Indicated as Belgium in the supplier doc, BE on API doc.
		/// </summary>
		BE, // Must be value BE for Belgium
		/// <summary>
		/// French.
		/// </summary>
		French,
		/// <summary>
		/// Indicated as Dutch in the supplier doc, Nederland on API doc.
		/// </summary>
		Dutch,
		/// <summary>
		/// German.
		/// </summary>
		German
	}
}
