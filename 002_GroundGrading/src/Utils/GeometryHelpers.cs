/*
 * Converts coordinates to an N×2 or N×3 matrix and lists a triangle's three corners.
 */
using NetTopologySuite.Geometries;

namespace GroundGrading.Utils
{
	static class GeometryHelpers
	{
		public static double[,] AsFlatArray(Coordinate[] coordinates, bool have3dCoord)
		{
			// With have3dCoord false, Z is dropped, so (1, 2, 3) becomes the row [1, 2].
			double[,] ans = new double[coordinates.Length, have3dCoord ? 3 : 2];

			for (int i = 0; i < coordinates.Length; i++)
			{
				var point = coordinates[i];

				ans[i, 0] = point.X;
				ans[i, 1] = point.Y;

				if (have3dCoord)
				{
					ans[i, 2] = point.Z;
				}
			}

			return ans;
		}

		public static Coordinate[] GetCoordinates(this Triangle triangle)
		{
			return new[] { triangle.P0, triangle.P1, triangle.P2 };
		}
	}
}
