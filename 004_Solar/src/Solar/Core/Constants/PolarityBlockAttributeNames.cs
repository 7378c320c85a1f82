namespace Solar.Core.Constants {
	/// <summary>
	/// Variable names for the PolarityBlock
	/// </summary>
	public static class PolarityBlockAttributeNames {
		/// <summary>
		/// Attribute tag on the polarity block; the string must match the tag defined in the block.
		/// </summary>
		public const string InverterText = "INVERTERTEXT";
	}
}
