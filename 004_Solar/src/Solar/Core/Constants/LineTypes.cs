namespace Solar.Core.Constants {
	/// <summary>
	/// This structure holds AutoCAD Line type names that were in use.
	/// </summary>
	public struct LineTypes {

		/// <summary>
		/// The string values must match line type names defined in the drawing; renaming a
		/// constant's value changes which line type is looked up.
		/// </summary>
		public const string Continuous = "Continuous";
		public const string TreeLineR = "SYRAREL_TREE_LINE_R";
		public const string TreeLineL = "SYRAREL_TREE_LINE_L";
		public const string Dashed = "DASHED";
		public const string Dashed2 = "DASHED2";
		public const string Border = "BORDER";
		public const string Border2 = "BORDER2";

	}
}
