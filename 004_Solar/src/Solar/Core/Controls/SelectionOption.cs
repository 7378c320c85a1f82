namespace Solar.Core.Controls {
	#region enum: SelectionOption
	/// <summary>
	/// Options to select modules.
	/// </summary>
	public enum SelectionOption {
		/// <summary>
		/// Individual module selection
		/// </summary>
		Individual,
		/// <summary>
		/// Module selection for inverters
		/// </summary>
		Inverter,
		/// <summary>
		/// Module selection for project
		/// </summary>
		Project
	}
	#endregion
}
