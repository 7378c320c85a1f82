namespace Solar.Core.InstanceEditing {
	#region enum: CopierStatus
	/// <summary>
	/// The status of an insitu copy operation
	/// </summary>
	public enum CopierStatus {
		/// <summary>
		/// No status
		/// </summary>
		None,
		/// <summary>
		/// The copying was cancelled by the user
		/// </summary>
		Cancel,
		/// <summary>
		/// The copying failed for reasons known to the program
		/// </summary>
		Fail,
		/// <summary>
		/// The copying succeeded
		/// </summary>
		Success,
		/// <summary>
		/// There was a duplicate instance id found
		/// </summary>
		Retry
	}
	#endregion
}
