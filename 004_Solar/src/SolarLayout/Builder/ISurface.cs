using Geo.Geometry;
using NetTopologySuite.Geometries;
using Solar.Core;
using System.Collections.Generic;
using Triangle = Geo.Geometry.Triangle;

namespace SolarLayout.Builder {

	/// <summary>
	/// Surface that racks are placed on, with elevation lookup, triangles and profile sampling.
	/// </summary>
	public interface ISurface {
		/// <summary>
		/// The given vertex needs to be in base coordinates, that is, no other transformations
		/// may have been applied. This is necessary to keep the Rtree bounding boxes intact
		/// when calculating Z offsets for racks.
		/// this.translation will be applied first, then rotation (each applied independently), making it
		/// impossible to apply rotation in a matrix.
		/// </summary>
		void GetRotationAndPosition(Rack rack, double x, double y, double angle, out Vertex position, out Vertex rotation);

		/// <summary>
		/// Gets the elevation of this surface at the given coordinates.
		/// If, for some reason, the coordinates are not in the surface, return null
		/// </summary>
		double? GetElevation(double x, double y);

		/// <summary>
		/// Triangles that make up the surface.
		/// </summary>
		IEnumerable<Triangle> GetTriangles();

		double GetMinZ();

		double GetMaxZ();

		/// <summary>
		/// Returns a separate surface object with the same data.
		/// </summary>
		ISurface Clone();

		/// <summary>
		/// Samples the surface between two coordinates in steps of distanceToJump.
		/// </summary>
		LineString GetSurfaceAlongLine(Coordinate coord1, Coordinate coord2, double distanceToJump, bool setGroundToLowest);
	}
}
