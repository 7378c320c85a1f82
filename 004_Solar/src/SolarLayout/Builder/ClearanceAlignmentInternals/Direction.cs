namespace SolarLayout.Builder.ClearanceAlignmentInternals {

	/// <summary>
	/// Enum to declare build direction of base canvas formation
	/// </summary>
	internal enum Direction {
		/// <summary>
		/// Order in which the base canvas is built along a row.
		/// </summary>
		LeftToRight,
		RightToLeft
	}
}
