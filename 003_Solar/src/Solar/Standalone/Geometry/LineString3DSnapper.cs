using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Mathematics;
using NetTopologySuite.Operation.Distance;
using NetTopologySuite.Operation.Linemerge;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solar.Standalone.Geometry
{
    public class LineString3DSnapper
    {
        private List<LineString> endpointterminals;
        private double maxzdistance = VSUnitsconverter.ConvertMMUnrounded(2000d);
        private double snaptolerance = VSUnitsconverter.ConvertMMUnrounded(500d);
        private double tolerance = VSUnitsconverter.ConvertMMUnrounded(1d);
        public double MaxZDistance
        {
            get => maxzdistance;
            set => maxzdistance = value;
        }
        public double SnapTolerance
        {
            get => snaptolerance;
            set => snaptolerance = value;
        }
        public double Tolerance
        {
            get => tolerance;
            set => tolerance = value;
        }

        public LineString3DSnapper()
        {
        }
        /// <summary>
        /// Tests every unordered pair once (j starts at i + 1) and returns the connectors found.
        /// Fewer than two lines gives an empty result.
        /// </summary>
        public ICollection<LineString> Snap(IList<LineString> lineStrings)
        {
            if (lineStrings.Count < 2)
            {
                return Array.Empty<LineString>();
            }
            // Reset on each call, so a result holds only this call's connectors.
            endpointterminals = new List<LineString>();
            for (int i = 0; i < lineStrings.Count; i++)
            {
                LineString loc = lineStrings[i];
                for (int j = i + 1; j < lineStrings.Count; j++)
                {
                    LineString lineString = lineStrings[j];
                    SnapLineStrings(loc, lineString);
                }
            }
            return endpointterminals;
        }

        private void SnapLineStrings(LineString a, LineString b)
        {
            // Lines that cross get connectors at their intersection points. Only lines without a
            // usable intersection fall back to their single closest pair of points.
            if (CheckIntersect(a, b))
            {
                return;
            }
            ComputeClosestPoints(a, b);
        }

        private bool CheckIntersect(LineString a, LineString b)
        {
            NetTopologySuite.Geometries.Geometry geometry = a.Intersection(b);
            // An empty or invalid intersection is treated as no intersection, so the closest-point
            // search runs instead.
            if (geometry.IsEmpty || !geometry.IsValid)
            {
                return false;
            }
            switch (geometry)
            {
                case Point p:
                    QuadIntersection(p.Coordinate, a, b);
                    return true;
                case MultiPoint mp:
                    Coordinate[] coords = mp.Coordinates;
                    interop(coords, a, b);
                    return true;
                case LineString ls:
                    QuadIntersection(ls, a, b);
                    return true;
                case MultiLineString mls:
                    interop(mls, a, b);
                    return true;
                // Any other result type, such as a mixed collection, also falls back to the
                // closest-point search.
                default:
                    return false;
            }
        }

        private bool ComputeClosestPoints(LineString a, LineString b)
        {
            // The whole lines are searched, so the pair found is the closest one and not the first
            // within SnapTolerance.
            DistanceOp distanceOp = new DistanceOp(a, b);
            GeometryLocation[] nearestLocations = distanceOp.NearestLocations();
            if (nearestLocations.Length != 2)
            {
                return false;
            }
            AddPoint(NetTopoExtensionStandalone.GetExactCoordinate(nearestLocations[0]), NetTopoExtensionStandalone.GetExactCoordinate(nearestLocations[1]));
            return true;
        }

        private void interop(MultiLineString mls, LineString ls1, LineString ls2)
        {
            // Merging joins touching overlap pieces, so each continuous overlap is counted once.
            LineMerger lineMerger = new LineMerger();
            lineMerger.Add(mls.Geometries);
            IEnumerable<Coordinate> source = from ls in lineMerger.GetMergedLineStrings().Cast<LineString>()
                                             select LineStringStart(ls);
            // Keeps the first mid-point and drops any later one closer than SnapTolerance to a
            // kept point. This stops near-duplicate connectors at the same spot.
            List<Coordinate> cleanPoints = new List<Coordinate>
        {
            source.First()
        };
            foreach (Coordinate newItem in source.Skip(1))
            {
                if (!cleanPoints.Any((Coordinate c) => c.Distance(newItem) < SnapTolerance))
                {
                    cleanPoints.Add(newItem);
                }
            }
            interop(cleanPoints, ls1, ls2);
        }

        private void interop(IEnumerable<Coordinate> coords, LineString ls1, LineString ls2)
        {
            foreach (Coordinate coordinate in coords)
            {
                QuadIntersection(coordinate, ls1, ls2);
            }
        }

        private void QuadIntersection(LineString pointsAsLs, LineString ls1, LineString ls2)
        {
            Coordinate point = LineStringStart(pointsAsLs);
            QuadIntersection(point, ls1, ls2);
        }

        private void QuadIntersection(Coordinate point, LineString ls1, LineString ls2)
        {
            // The intersection point may carry no useful Z. Projecting it back onto each line
            // gives a point with that line's own height, so the connector spans the height gap
            // between the two lines.
            Point p = new Point(point);
            GeometryLocation[] array = new DistanceOp(ls1, p).NearestLocations();
            if (array.Length < 1)
            {
                return;
            }
            GeometryLocation[] array2 = new DistanceOp(ls2, p).NearestLocations();
            if (array2.Length < 1)
            {
                return;
            }
            AddPoint(NetTopoExtensionStandalone.GetExactCoordinate(array[0]), NetTopoExtensionStandalone.GetExactCoordinate(array2[0]));
        }

        private void AddPoint(Coordinate start, Coordinate end)
        {
            // Points closer than Tolerance in 3D already touch, so no connector is needed.
            if (CGAlgorithms3D.Distance(start, end) < Tolerance)
            {
                return;
            }
            // Height gap must be strictly below MaxZDistance.
            if (Math.Abs(start.Z - end.Z) >= MaxZDistance)
            {
                return;
            }
            // Coordinate.Distance is measured in plan (X/Y only), so this limits the horizontal
            // reach. Height is limited by the check above.
            if (start.Distance(end) > SnapTolerance)
            {
                return;
            }
            LineString item = new LineString(new Coordinate[2] { start, end });
            endpointterminals.Add(item);
        }

        /// <summary>
        /// Returns the middle vertex, not the first. For example, 5 coordinates give index 2, and 2
        /// coordinates give index 1, the end point.
        /// </summary>
        private static Coordinate LineStringStart(LineString ls)
        {
            Coordinate[] coordinates = ls.Coordinates;
            int num = coordinates.Length / 2;
            return coordinates[num];
        }
    }
    public class NearestPointComputer
    {
        /// <summary>
        /// Projects p onto the segment and clamps the parameter to [0, 1]. For example, segment
        /// (0,0,0)-(10,0,0) and p = (4,3,0) give t = 0.4 and the point (4,0,0).
        /// </summary>
        public static Coordinate GetNearestPointOnLineSegment(Coordinate p, LineSegment ls)
        {
            Coordinate p2 = ls.P0;
            Coordinate p3 = ls.P1;
            // A zero-length segment has no direction, so its single point is the answer. This also
            // avoids dividing by zero below.
            if (p2.Equals2D(p3) && p2.Z.Equals(p3.Z))
            {
                return p2;
            }
            double num = (p3.X - p2.X) * (p3.X - p2.X) + (p3.Y - p2.Y) * (p3.Y - p2.Y) + (p3.Z - p2.Z) * (p3.Z - p2.Z);
            // NaN here means the squared-length sum failed, for example from infinite inputs.
            if (double.IsNaN(num)) throw new ArgumentException("Cannot determine nearest point - probably too high coordinates");
            double num2 = ((p.X - p2.X) * (p3.X - p2.X) + (p.Y - p2.Y) * (p3.Y - p2.Y) + (p.Z - p2.Z) * (p3.Z - p2.Z)) / num;
            if (num2 <= 0.0)
            {
                return p2;
            }
            if (num2 >= 1.0)
            {
                return p3;
            }
            double x = p2.X + num2 * (p3.X - p2.X);
            double y = p2.Y + num2 * (p3.Y - p2.Y);
            double z = p2.Z + num2 * (p3.Z - p2.Z);
            return new CoordinateZ(x, y, z);
        }
        /// <summary>
        /// Closest points between two 3D segments, worked out with the line parameters s (on ls0)
        /// and t (on ls1). A result outside [0, 1] falls back to an endpoint-to-segment projection.
        /// </summary>
        public static NearestPointResult GetNearestPointsOnLineSegments(LineSegment ls0, LineSegment ls1)
        {
            Coordinate p = ls0.P0;
            Coordinate p2 = ls0.P1;
            Coordinate p3 = ls1.P0;
            Coordinate p4 = ls1.P1;
            if (p.Equals2D(p2) && p.Z.Equals(p2.Z))
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(p, ls1);
                return new NearestPointResult(p, closestOnLs);
            }
            if (p3.Equals2D(p4) && p3.Z.Equals(p4.Z))
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(p3, ls0);
                return new NearestPointResult(closestOnLs, p3);
            }
            // Vector3D.Dot(A, B, C, D) is (B - A)·(D - C). The terms are |d0|², d0·d1, |d1|², d0·r
            // and d1·r, with r = P0 - ls1.P0.
            double num = Vector3D.Dot(p, p2, p, p2);
            double num2 = Vector3D.Dot(p, p2, p3, p4);
            double num3 = Vector3D.Dot(p3, p4, p3, p4);
            double num4 = Vector3D.Dot(p, p2, p3, p);
            double num5 = Vector3D.Dot(p3, p4, p3, p);
            // This denominator is zero for parallel segments and positive otherwise.
            double num6 = num * num3 - num2 * num2;
            if (double.IsNaN(num6)) throw new ArgumentException("Cannot determine nearest point - probably too high coordinates");
            double num7;
            double num8;
            // For parallel segments, s is fixed at 0 and t comes from projecting along the
            // longer-projecting direction.
            if (num6 <= 0.0)
            {
                num7 = 0.0;
                if (num2 > num3)
                {
                    num8 = num4 / num2;
                }
                else
                {
                    num8 = num5 / num3;
                }
            }
            else
            {
                num7 = (num2 * num5 - num3 * num4) / num6;
                num8 = (num * num5 - num2 * num4) / num6;
            }
            if (num7 < 0.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(p, ls1);
                return new NearestPointResult(p, closestOnLs);
            }
            if (num7 > 1.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(p2, ls1);
                return new NearestPointResult(p2, closestOnLs);
            }
            if (num8 < 0.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(p3, ls0);
                return new NearestPointResult(closestOnLs, p3);
            }
            if (num8 > 1.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(p4, ls0);
                return new NearestPointResult(closestOnLs, p4);
            }
            double x = p.X + num7 * (p2.X - p.X);
            double y = p.Y + num7 * (p2.Y - p.Y);
            double z = p.Z + num7 * (p2.Z - p.Z);
            double x2 = p3.X + num8 * (p4.X - p3.X);
            double y2 = p3.Y + num8 * (p4.Y - p3.Y);
            double z2 = p3.Z + num8 * (p4.Z - p3.Z);
            return new NearestPointResult(new CoordinateZ(x, y, z), new CoordinateZ(x2, y2, z2));
        }
    }
    public class NearestPointResult
    {
        /// <summary>
        /// Immutable pair. ClosestOnLs0 lies on the first segment and ClosestOnLs1 on the second.
        /// </summary>
        private readonly Coordinate closestOnLs0;
        private readonly Coordinate closestOnLs1;
        public Coordinate ClosestOnLs0
        {
            get => closestOnLs0;
        }
        public Coordinate ClosestOnLs1
        {
            get => closestOnLs1;
        }
        public NearestPointResult(Coordinate closestOnLs0, Coordinate closestOnLs1)
        {
            this.closestOnLs0 = closestOnLs0;
            this.closestOnLs1 = closestOnLs1;
        }
    }
}
