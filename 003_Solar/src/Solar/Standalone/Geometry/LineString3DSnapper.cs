/*
 * Finds short connector segments between pairs of line strings so that lines that nearly touch or
 * cross can be joined. Snap tries each unordered pair once. Pairs that meet in plan get a
 * connector at each meeting point or overlap middle, and other pairs fall back to their closest
 * pair of points. AddConnector filters every candidate and appends the ones it keeps to the list
 * that Snap returns. NearestPointComputer separately finds closest points on segments in full 3D
 * and returns them as a NearestPointResult.
 */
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
        /// <summary>
        /// Each Snap call with at least two lines replaces this with a new list, so a later call
        /// does not change a list returned earlier.
        /// </summary>
        private List<LineString> connectors;
        /// <summary>
        /// A candidate is dropped when its endpoint heights differ by this much or more.
        /// </summary>
        private double maxzdistance = VSUnitsconverter.ConvertMMUnrounded(2000d);
        /// <summary>
        /// Sets the longest plan (XY) length a connector may have, and the radius within which
        /// overlap middles are merged.
        /// </summary>
        private double snaptolerance = VSUnitsconverter.ConvertMMUnrounded(500d);
        /// <summary>
        /// A candidate shorter than this in 3D is dropped, so lines that already touch get no
        /// connector.
        /// </summary>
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
        /// Because j &gt; i, each unordered pair is tried once and no line is paired with itself,
        /// so 4 lines give 6 pairs. With fewer than two lines an empty array is returned and the
        /// previous list is left as it was.
        /// </summary>
        public ICollection<LineString> Snap(IList<LineString> lineStrings)
        {
            if (lineStrings.Count < 2)
            {
                return Array.Empty<LineString>();
            }
            connectors = new List<LineString>();
            for (int i = 0; i < lineStrings.Count; i++)
            {
                LineString first = lineStrings[i];
                for (int j = i + 1; j < lineStrings.Count; j++)
                {
                    LineString second = lineStrings[j];
                    SnapLineStrings(first, second);
                }
            }
            return connectors;
        }

        private void SnapLineStrings(LineString a, LineString b)
        {
            if (CheckIntersect(a, b))
            {
                return;
            }
            ComputeClosestPoints(a, b);
        }

        /// <summary>
        /// Intersection is computed in plan, so lines that cross in XY at different heights still
        /// count as meeting. An empty or invalid result, or a type not handled below such as a
        /// mixed collection, returns false and sends the pair to the closest-point search.
        /// </summary>
        private bool CheckIntersect(LineString a, LineString b)
        {
            NetTopologySuite.Geometries.Geometry geometry = a.Intersection(b);
            if (geometry.IsEmpty || !geometry.IsValid)
            {
                return false;
            }
            switch (geometry)
            {
                case Point p:
                    AddConnectorAt(p.Coordinate, a, b);
                    return true;
                case MultiPoint mp:
                    AddConnectorsAtPoints(mp.Coordinates, a, b);
                    return true;
                case LineString ls:
                    AddConnectorAt(ls, a, b);
                    return true;
                case MultiLineString mls:
                    AddConnectorsAtOverlaps(mls, a, b);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// DistanceOp measures in plan, so the pair it finds is the closest in XY. The height gap
        /// is checked only afterwards, by AddConnector.
        /// </summary>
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
            AddConnector(NetTopoExtensionStandalone.GetExactCoordinate(nearestLocations[0]), NetTopoExtensionStandalone.GetExactCoordinate(nearestLocations[1]));
            return true;
        }

        /// <summary>
        /// Merges the overlap pieces into maximal lines and takes the middle vertex of each. A
        /// middle is kept only if it is at least SnapTolerance from every middle already kept. For
        /// example, with SnapTolerance 0.5, middles at (0,0), (0.3,0) and (2,0) keep (0,0) and
        /// (2,0).
        /// </summary>
        private void AddConnectorsAtOverlaps(MultiLineString mls, LineString ls1, LineString ls2)
        {
            LineMerger lineMerger = new LineMerger();
            lineMerger.Add(mls.Geometries);
            IEnumerable<Coordinate> source = from ls in lineMerger.GetMergedLineStrings().Cast<LineString>()
                                             select LineStringMiddle(ls);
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
            AddConnectorsAtPoints(cleanPoints, ls1, ls2);
        }

        private void AddConnectorsAtPoints(IEnumerable<Coordinate> coords, LineString ls1, LineString ls2)
        {
            foreach (Coordinate coordinate in coords)
            {
                AddConnectorAt(coordinate, ls1, ls2);
            }
        }

        private void AddConnectorAt(LineString pointsAsLs, LineString ls1, LineString ls2)
        {
            Coordinate point = LineStringMiddle(pointsAsLs);
            AddConnectorAt(point, ls1, ls2);
        }

        /// <summary>
        /// Finds the point on each line nearest the meeting point and joins the two. If both give
        /// the same point within Tolerance, AddConnector drops the connector.
        /// </summary>
        private void AddConnectorAt(Coordinate point, LineString ls1, LineString ls2)
        {
            Point p = new Point(point);
            GeometryLocation[] nearestOnLs1 = new DistanceOp(ls1, p).NearestLocations();
            if (nearestOnLs1.Length < 1)
            {
                return;
            }
            GeometryLocation[] nearestOnLs2 = new DistanceOp(ls2, p).NearestLocations();
            if (nearestOnLs2.Length < 1)
            {
                return;
            }
            AddConnector(NetTopoExtensionStandalone.GetExactCoordinate(nearestOnLs1[0]), NetTopoExtensionStandalone.GetExactCoordinate(nearestOnLs2[0]));
        }

        /// <summary>
        /// The checks run in order: 3D length below Tolerance, then height gap at or above
        /// MaxZDistance, then plan length above SnapTolerance. With MaxZDistance 2, the points
        /// (0,0,0) and (0.1,0,3) fail the height check. A NaN Z makes that comparison false, so the
        /// height check does not reject such a candidate.
        /// </summary>
        private void AddConnector(Coordinate start, Coordinate end)
        {
            if (CGAlgorithms3D.Distance(start, end) < Tolerance)
            {
                return;
            }
            if (Math.Abs(start.Z - end.Z) >= MaxZDistance)
            {
                return;
            }
            if (start.Distance(end) > SnapTolerance)
            {
                return;
            }
            connectors.Add(new LineString(new Coordinate[2] { start, end }));
        }

        /// <summary>
        /// Returns the middle vertex. For example, 5 coordinates give index 2, and 2
        /// coordinates give index 1, the end point.
        /// </summary>
        private static Coordinate LineStringMiddle(LineString ls)
        {
            Coordinate[] coordinates = ls.Coordinates;
            int middleIndex = coordinates.Length / 2;
            return coordinates[middleIndex];
        }
    }
    public class NearestPointComputer
    {
        /// <summary>
        /// Projects p onto the segment in 3D and clamps t to [0,1]. For the segment
        /// (0,0,0)-(10,0,0), p (4,3,5) gives t 0.4 and returns (4,0,0), while p (-2,1,0) gives t
        /// -0.2 and returns the start.
        /// </summary>
        public static Coordinate GetNearestPointOnLineSegment(Coordinate p, LineSegment ls)
        {
            Coordinate start = ls.P0;
            Coordinate end = ls.P1;
            // double.Equals treats NaN as equal to NaN, so a zero-length segment whose ends have
            // no Z is also caught here, before the division.
            if (start.Equals2D(end) && start.Z.Equals(end.Z))
            {
                return start;
            }
            double lengthSquared = (end.X - start.X) * (end.X - start.X) + (end.Y - start.Y) * (end.Y - start.Y) + (end.Z - start.Z) * (end.Z - start.Z);
            // A NaN ordinate in either endpoint makes the squared length NaN and raises this
            // exception.
            if (double.IsNaN(lengthSquared)) throw new ArgumentException("Cannot determine nearest point - probably too high coordinates");
            double t = ((p.X - start.X) * (end.X - start.X) + (p.Y - start.Y) * (end.Y - start.Y) + (p.Z - start.Z) * (end.Z - start.Z)) / lengthSquared;
            if (t <= 0.0)
            {
                return start;
            }
            if (t >= 1.0)
            {
                return end;
            }
            double x = start.X + t * (end.X - start.X);
            double y = start.Y + t * (end.Y - start.Y);
            double z = start.Z + t * (end.Z - start.Z);
            return new CoordinateZ(x, y, z);
        }
        /// <summary>
        /// Solves for s on ls0 and t on ls1 that bring the two points closest, using direction
        /// vectors d0 and d1 and r = start0 - start1. For ls0 (0,0,0)-(2,0,0) and ls1
        /// (1,-1,1)-(1,1,1): d0d0 = 4, d0d1 = 0, d1d1 = 4, d0r = -2, d1r = 2, so s = t = 0.5,
        /// giving (1,0,0) and (1,0,1).
        /// </summary>
        public static NearestPointResult GetNearestPointsOnLineSegments(LineSegment ls0, LineSegment ls1)
        {
            Coordinate start0 = ls0.P0;
            Coordinate end0 = ls0.P1;
            Coordinate start1 = ls1.P0;
            Coordinate end1 = ls1.P1;
            if (start0.Equals2D(end0) && start0.Z.Equals(end0.Z))
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(start0, ls1);
                return new NearestPointResult(start0, closestOnLs);
            }
            if (start1.Equals2D(end1) && start1.Z.Equals(end1.Z))
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(start1, ls0);
                return new NearestPointResult(closestOnLs, start1);
            }
            double d0d0 = Vector3D.Dot(start0, end0, start0, end0);
            double d0d1 = Vector3D.Dot(start0, end0, start1, end1);
            double d1d1 = Vector3D.Dot(start1, end1, start1, end1);
            double d0r = Vector3D.Dot(start0, end0, start1, start0);
            double d1r = Vector3D.Dot(start1, end1, start1, start0);
            double denominator = d0d0 * d1d1 - d0d1 * d0d1;
            if (double.IsNaN(denominator)) throw new ArgumentException("Cannot determine nearest point - probably too high coordinates");
            double s;
            double t;
            // The denominator is zero for parallel segments and can fall below zero only by
            // rounding. In that case s is fixed at the start of ls0, and t comes from one of two
            // ratios chosen by comparing d0d1 with d1d1.
            if (denominator <= 0.0)
            {
                s = 0.0;
                if (d0d1 > d1d1)
                {
                    t = d0r / d0d1;
                }
                else
                {
                    t = d1r / d1d1;
                }
            }
            else
            {
                s = (d0d1 * d1r - d1d1 * d0r) / denominator;
                t = (d0d0 * d1r - d0d1 * d0r) / denominator;
            }
            // A parameter outside [0,1] is replaced by the matching endpoint, and the other point
            // is found again by projection. s is checked before t, so if both are out of range the
            // endpoint of ls0 is used.
            if (s < 0.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(start0, ls1);
                return new NearestPointResult(start0, closestOnLs);
            }
            if (s > 1.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(end0, ls1);
                return new NearestPointResult(end0, closestOnLs);
            }
            if (t < 0.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(start1, ls0);
                return new NearestPointResult(closestOnLs, start1);
            }
            if (t > 1.0)
            {
                Coordinate closestOnLs = GetNearestPointOnLineSegment(end1, ls0);
                return new NearestPointResult(closestOnLs, end1);
            }
            double x = start0.X + s * (end0.X - start0.X);
            double y = start0.Y + s * (end0.Y - start0.Y);
            double z = start0.Z + s * (end0.Z - start0.Z);
            double x2 = start1.X + t * (end1.X - start1.X);
            double y2 = start1.Y + t * (end1.Y - start1.Y);
            double z2 = start1.Z + t * (end1.Z - start1.Z);
            return new NearestPointResult(new CoordinateZ(x, y, z), new CoordinateZ(x2, y2, z2));
        }
    }
    /// <summary>
    /// ClosestOnLs0 lies on the first segment argument and ClosestOnLs1 on the second.
    /// </summary>
    public class NearestPointResult
    {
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
