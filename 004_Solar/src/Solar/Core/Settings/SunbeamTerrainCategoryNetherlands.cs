namespace Solar.Core.Settings {
	/// <summary>
	/// A number of supported Netherlands terrain category, assigned to the project.
	/// </summary>
	public enum SunbeamTerrainCategoryNetherlands {

		/// <summary>
		/// None is zero, so an unset value reads as no terrain category.
		/// </summary>
		None,
		Bebouwd,
		Onbebouwd,
		OnbebouwdPlus,
		Kust
	}
}
