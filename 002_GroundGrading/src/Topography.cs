/*
 * Flattens a collection of triangles into a vertex matrix serialized as "mesh", one row of X, Y, Z
 * per vertex.
 */
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using Newtonsoft.Json;
using Solar.Standalone.Geometry;
using GroundGrading.Utils;

namespace GroundGrading
{
	public class Topography
	{
		private readonly double[,] meshCoordinates;

		public Topography()
		{
			// An empty 0×0 matrix, so mesh is never null.
			this.meshCoordinates = new double[0, 0];
		}

		public Topography(IReadOnlyCollection<Triangle> surfaceTriangles)
		{
			this.meshCoordinates = GetInputGeometryCoordinates(surfaceTriangles);
		}

		[JsonProperty("mesh")]
		public double[,] MeshCoordinates
		{
			get => meshCoordinates;
		}

		/// <summary>
		/// Transform triangles to array of cords
		/// </summary>
		/// <returns>cords array</returns>
		private static double[,] GetInputGeometryCoordinates(IReadOnlyCollection<Triangle> surfaceTriangles)
		{
			// Distinct keeps first-seen order and drops repeats, so two triangles sharing an edge
			// give four rows, not six.
			var coordinates = surfaceTriangles
				.SelectMany(t => t.GetCoordinates())
				.Distinct()
				.ToArray();

			return GeometryHelpers.AsFlatArray(coordinates, true);
		}
	}
}
