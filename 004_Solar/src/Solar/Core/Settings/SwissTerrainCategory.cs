namespace Solar.Core.Settings {
	/// <summary>
	/// A number of supported Switzerland terrain category, assigned to the project.
	/// Terrain category definitions you may find  in EN1991-1-4:2005.
	/// </summary>
	public enum SwissTerrainCategory {
		/// <summary>
		/// The first member is zero, so an unset value reads as terrain category 2.
		/// </summary>
		TerrainCategory2,
		TerrainCategory2a,
		TerrainCategory3,
		TerrainCategory4
	}
}
