namespace Solar.Core.Settings {

	#region enum: MembraneType
	/// <summary>
	/// Roof membrane (cladding) types.
	/// Supported membranes: Bitumen, EPDM, PVC, TPO, Concrete, PVB (Photo-voltaic board), Other
	/// </summary>
	public enum MembraneType {
		/// <summary>
		/// Invalid value.
		/// </summary>
		Invalid,
		/// <summary>
		/// Order sets the underlying numbers; Invalid is zero, and inserting a member in the middle
		/// shifts every later value.
		/// </summary>
		Bitumen,
		EPDM,
		PVC,
		TPO,
		Concrete,
		PVB,
		/// <summary>
		/// Default membrane type for roof cladding.
		/// </summary>
		Other
	}
	#endregion
}
