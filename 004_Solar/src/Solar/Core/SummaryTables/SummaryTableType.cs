namespace Solar.Core.SummaryTables {
	/// <summary>
	/// Table types.
	/// </summary>
	public enum SummaryTableType {
		/// <summary>
		/// Module summary.
		/// </summary>
		Modules,
		/// <summary>
		/// Rack summary.
		/// </summary>
		Racks,
		/// <summary>
		/// AC summary.
		/// </summary>
		AC
	}
}
