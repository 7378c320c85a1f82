namespace GroundGrading.Enums
{
	/// <summary>
	/// Тип решаемой задачи
	/// </summary>
	public enum GradingTypeEnum
	{
		/// <summary>
		/// None has no grading function, and the factory throws for it.
		/// </summary>
		None,
		PileGrading,
		RackGrading,
		SurfaceGrading
	}
}
