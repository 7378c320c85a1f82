namespace Solar.Core.InstanceEditing {
	#region interface: ICopierStrategy
	/// <summary>
	/// Strategy that decides how the copying process behaves.
	/// </summary>
	public interface ICopierStrategy {
		/// <summary>
		/// Should the copying process continue after current one?
		/// </summary>
		bool ShouldContinue(CopierStatus status);

		/// <summary>
		/// Should the copying process delete the original master(i.e. move instead of copy)
		/// </summary>
		bool ShouldRemoveOld();
	}
	#endregion
}
