namespace Solar.Core.Constants {
	/// <summary>
	/// Variable names for the SLDBlock
	/// </summary>
	public static class SLDBlockAttributeNames {
		/// <summary>
		/// Attribute tags on the SLD block; values must match the tags in the block definition
		/// exactly.
		/// </summary>
		public const string Count = "COUNT";
		public const string Number = "NUMBER";
		public const string Caption = "CAPTION";
		public const string Description = "DESCRIPTION";
	}
}
