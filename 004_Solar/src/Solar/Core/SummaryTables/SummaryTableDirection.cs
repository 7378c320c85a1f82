namespace Solar.Core.SummaryTables {
	/// <summary>
	/// A direction for a table with the summary.
	/// </summary>
	public enum SummaryTableDirection {
		/// <summary>
		/// Horizontal.
		/// </summary>
		Horizontal,
		/// <summary>
		/// Vertical.
		/// </summary>
		Vertical
	}
}
