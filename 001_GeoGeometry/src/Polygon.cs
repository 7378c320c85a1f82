/*
 * Keeps an ordered list of vertices and answers area, emptiness, point containment and
 * self-crossing queries on it. The area sum, the boundary test and the validity test walk
 * consecutive pairs without wrapping, so they expect a closed ring whose last point repeats the
 * first. The even-odd inside test wraps from the last point to the first on its own. The area and
 * inside tests read only X and Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geo.Geometry
{
    public class Polygon
    {
        public List<Vertex> Points;

        /// <summary>
        /// True for no points, for fewer than three, or for a ring whose rounded area is 0, such as
        /// collinear points or a ring whose area magnitude is under 0.00005.
        /// </summary>
        public bool IsEmpty => Points.Count == 0 || CalcArea() == 0.0;

        public double Area => CalcArea();

        public bool IsValid => GetIsValid();

        public Polygon()
        {
            Points = new List<Vertex>();
        }

        public Polygon(List<Vertex> vertexes)
        {
            // Stores the caller's list itself, so later changes through either reference show up
            // in both.
            Points = vertexes;
        }

        public void AddVertex(Vertex vertex)
        {
            Points.Add(vertex);
        }

        /// <summary>
        /// Removes by reference identity, not by coordinates. The break is required because
        /// changing the list while the foreach continues would throw on its next step.
        /// </summary>
        public void RemoveVertex(Vertex vertexForRemove)
        {
            foreach (var vertex in Points)
            {
                if (ReferenceEquals(vertex, vertexForRemove))
                {
                    Points.Remove(vertex);
                    break;
                }
            }
        }

        /// <summary>
        /// Matches with Vertex.Equals at 4 digits, so near-duplicate coordinates count as present.
        /// </summary>
        public bool ContainsVertex(Vertex compareVertex)
        {
            foreach (var vertex in Points)
            {
                if (vertex.Equals(compareVertex, 4))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsPointInside(Vertex point)
        {
            return IsPointFullInside(point) || IsPointOnBoundary(point);
        }

        public bool IsPointFullInside(Vertex point)
        {
            var inside = false;
            var count = Points.Count;
            var i = 0;
            var j = count - 1;
            // Even-odd ray casting: each edge (j,i) that straddles the horizontal through point
            // and crosses it to the right of point flips inside. j starts at the last index so
            // that the closing edge is included. The division only runs after the straddle test
            // passes, so Points[j].Y ≠ Points[i].Y and there is no division by zero. An empty list
            // gives false.
            while (i < count)
            {
                if (Points[i].Y > point.Y != Points[j].Y > point.Y &&
                    point.X < (Points[j].X - Points[i].X) * (point.Y - Points[i].Y) /
                    (Points[j].Y - Points[i].Y) + Points[i].X)
                {
                    inside = !inside;
                }

                j = i++;
            }

            return inside;
        }

        /// <summary>
        /// Returns the signed angle at B from BA to BC in radians. It uses the Z of the cross
        /// product, so only the turn in XY counts.
        /// </summary>
        private static double GetAngle(Vertex A, Vertex B, Vertex C)
        {
            var ba = A - B;
            var bc = C - B;
            var dot = ba.DotProduct(bc);
            return Math.Atan2(ba.CrossProduct(bc).Z, dot);
        }

        public bool IsPointOnBoundary(Vertex point)
        {
            // Checks consecutive pairs only, so the closing edge counts only when the last point
            // repeats the first. Fewer than two points give false.
            for (var i = 1; i < Points.Count; i++)
            {
                var start = Points[i - 1];
                var end = Points[i];
                if (point.IsBetweenPoints2D(start, end))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Numbers the eight 45° sectors counter-clockwise from the positive X axis, from 1 to 8.
        /// Example: (2,1) gives 1, (1,2) gives 2 and (-1,2) gives 3, while the origin falls through
        /// to 8.
        /// </summary>
        private ushort OctantCoordinate(double x, double y)
        {
            if (x > 0.0 && y >= 0.0)
            {
                if (x > y)
                {
                    return 1;
                }

                return 2;
            }

            if (x <= 0.0 && y > 0.0)
            {
                if (-x < y)
                {
                    return 3;
                }

                return 4;
            }

            if (x < 0.0 && y <= 0.0)
            {
                if (-x > -y)
                {
                    return 5;
                }

                return 6;
            }

            if (x < -y)
            {
                return 7;
            }

            return 8;
        }

        /// <summary>
        /// 2D cross product of a and b, which is positive when b lies counter-clockwise of a.
        /// </summary>
        private double Determinant(double aX, double aY, double bX, double bY)
        {
            return aX * bY - bX * aY;
        }

        /// <summary>
        /// Uses exact X/Y equality and ignores Z, unlike the public overload.
        /// </summary>
        private bool ContainsVertex(List<Vertex> resultVertexes, Vertex comparePoint)
        {
            for (var i = 0; i < resultVertexes.Count; i++)
            {
                var candidate = resultVertexes[i];
                if (candidate.X == comparePoint.X && candidate.Y == comparePoint.Y)
                {
                    return true;
                }
            }

            return false;
        }

        private double AngleBetweenVectorsOrigin(Line a, Line b)
        {
            var vectorA = a.Vector;
            var vectorB = b.Vector;
            // Direction of a minus direction of b in degrees, shifted into [0, 360). Example: a
            // along +X and b along +Y give -90, which is returned as 270.
            var angle = (Math.Atan2(vectorA.Y, vectorA.X) - Math.Atan2(vectorB.Y, vectorB.X)) * 180.0 / Math.PI;
            if (angle < 0.0)
            {
                angle += 360.0;
            }

            return angle;
        }


        private double CalcArea()
        {
            if (Points.Count < 3)
            {
                return 0.0;
            }

            var sum = 0.0;
            // The shoelace sum runs over consecutive pairs only and does not wrap, so the first
            // point must be repeated at the end for a closed ring. Example: square
            // (0,0),(1,0),(1,1),(0,1),(0,0) gives sum 2, area 1.
            for (var i = 0; i < Points.Count - 1; i++)
            {
                var x = Points[i].X;
                var y = Points[i].Y;
                var x2 = Points[i + 1].X;
                var y2 = Points[i + 1].Y;
                sum += (x + x2) * (y2 - y);
            }

            // A counter-clockwise ring comes out positive; a clockwise one negative.
            return Math.Round(sum / 2.0, 4);
        }

        private bool GetIsValid()
        {
            var edges = new List<Line>();
            for (var i = 1; i < Points.Count; i++)
            {
                edges.Add(new Line(Points[i - 1], Points[i]));
            }

            for (var j = 0; j < edges.Count; j++)
            {
                var line = edges[j];
                for (var k = j + 1; k < edges.Count; k++)
                {
                    var intersection = line.IntersectLimit2D(edges[k]);
                    // A hit at an endpoint of the earlier edge (within 2 digits) is allowed so
                    // that neighbouring edges sharing a vertex pass. Any other non-null hit marks
                    // a self-crossing. Example: (0,0)-(2,2) and (0,2)-(2,0) meet at (1,1), giving
                    // false.
                    if (intersection != null && !intersection.Equals2D(line.StartPoint, 2) && !intersection.Equals2D(line.EndPoint, 2))
                    {
                        return false;
                    }
                }
            }

            // Fewer than three points yield no edge pairs, so they count as valid.
            return true;
        }
    }
}
