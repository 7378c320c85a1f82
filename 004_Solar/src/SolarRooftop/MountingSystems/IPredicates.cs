using Autodesk.AutoCAD.DatabaseServices;

namespace SolarRooftop.MountingSystems {
	interface IPredicates {
		/// <summary>
		/// Determines if the entity is of the type zone and has the appropriate brand
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="brand"></param>
		/// <returns></returns>
		bool IsZone(Entity entity, string brand);
		/// <summary>
		/// Tells whether the entity is a ballast result for the given brand.
		/// </summary>
		bool IsBallastResult(Entity entity, string brand);
		bool IsStructure(string brand);
	}
}
