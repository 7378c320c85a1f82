using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Distance;

namespace Solar.Standalone.Geometry
{
    public static class NetTopoExtensionStandalone
    {
        /// <summary>
        /// Falls back to the plan distance when either point has no Z.
        /// </summary>
        public static double Distance3D(this Coordinate a, Coordinate b)
        {
            return CGAlgorithms3D.Distance(a, b);
        }

        public static bool Equals3D(this Coordinate a, Coordinate b)
        {
            return a.Equals2D(b) && a.Z.Equals(b.Z);
        }

        /// <summary>
        /// The nearest point a DistanceOp found, with the height of the segment it lies on rather
        /// than the height of the other geometry. A location on a point keeps its coordinate.
        /// </summary>
        public static Coordinate GetExactCoordinate(this GeometryLocation location)
        {
            var coordinates = location.GeometryComponent.Coordinates;
            var index = location.SegmentIndex;
            if (index < 0 || index + 1 >= coordinates.Length)
            {
                return location.Coordinate;
            }

            var segment = new LineSegment(coordinates[index], coordinates[index + 1]);
            var fraction = segment.SegmentFraction(location.Coordinate);
            var z = segment.P0.Z + fraction * (segment.P1.Z - segment.P0.Z);
            return new CoordinateZ(location.Coordinate.X, location.Coordinate.Y, z);
        }
    }
}
