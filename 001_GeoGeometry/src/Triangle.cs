/*
 * Holds three mutable vertex references and derives the normal, area, centroid, plane and bounding
 * box from them on every read. A point counts as inside when it lies on an edge or on the inner
 * side of all three edges. The line tests first intersect the triangle's plane, then keep the hit
 * only if it is inside the triangle and, for segments, within the segment. On failure the out
 * value is left null.
 */
using System;

namespace Geo.Geometry
{
    [Serializable]
    public sealed class Triangle
    {
        private Vertex _p1;

        private Vertex _p2;

        private Vertex _p3;

        public Vertex P1
        {
            get => _p1;
            set => _p1 = value;
        }

        public Vertex P2
        {
            get => _p2;
            set => _p2 = value;
        }

        public Vertex P3
        {
            get => _p3;
            set => _p3 = value;
        }

        /// <summary>
        /// Not normalized: its length is twice the area, and its direction follows P1→P2→P3.
        /// Example: (0,0,0),(4,0,0),(0,4,0) gives (0,0,16), so Area is 8.
        /// </summary>
        public Vertex Normal => (P2 - P1).CrossProduct(P3 - P1);

        public Plane Plane => new Plane(P1, P2, P3);

        /// <summary>
        /// The centroid. Example: (0,0),(4,0),(0,4) gives (4/3,4/3).
        /// </summary>
        public Vertex Center => (P1 + P2 + P3) / 3.0;

        public double Area => Normal.Length / 2.0;

        public Triangle()
        {
            P1 = new Vertex();
            P2 = new Vertex();
            P3 = new Vertex();
        }

        /// <summary>
        /// Shares the three Vertex objects with the source, so Round or other in-place changes to
        /// one triangle alter the other.
        /// </summary>
        public Triangle(Triangle triangle)
        {
            P1 = triangle.P1;
            P2 = triangle.P2;
            P3 = triangle.P3;
        }

        public Triangle(Vertex pointA, Vertex pointB, Vertex pointC)
            : this()
        {
            P1 = pointA;
            P2 = pointB;
            P3 = pointC;
        }

        public override string ToString()
        {
            return $"{P1}; {P2}; {P3}";
        }

        /// <summary>
        /// Rounds each vertex in place, which also affects every triangle sharing those Vertex
        /// objects.
        /// </summary>
        public void Round(int d)
        {
            P1.Round(d);
            P2.Round(d);
            P3.Round(d);
        }

        public bool IsPointInside(Vertex p)
        {
            var edge12 = new Line(P1, P2);
            var edge23 = new Line(P2, P3);
            var edge31 = new Line(P3, P1);
            // Points on an edge are accepted before the same-side tests run. && binds tighter than
            // ||, so the three same-side calls form a single term.
            return edge12.IsPointOnLimitLine(p) ||
                   edge23.IsPointOnLimitLine(p) ||
                   edge31.IsPointOnLimitLine(p) ||
                   IsOnSameSide(p, P1, P2, P3) &&
                   IsOnSameSide(p, P2, P1, P3) &&
                   IsOnSameSide(p, P3, P1, P2);
        }

        /// <summary>
        /// Compares the cross products of ab with a→p1 and with a→p2, where a negative dot means
        /// opposite sides. If p1 lies on line ab within 1e-8 after normalizing, it counts as the
        /// same side.
        /// </summary>
        private bool IsOnSameSide(Vertex p1, Vertex p2, Vertex a, Vertex b)
        {
            var ab = b - a;
            var cross1 = ab.CrossProduct(p1 - a);
            var cross2 = ab.CrossProduct(p2 - a);
            var dot = cross1.DotProduct(cross2);
            var epsilon = 1E-08;
            if (dot < 0.0)
            {
                ab.Normalize();
                var ap = p1 - a;
                ap.Normalize();
                var cross = ab.CrossProduct(ap);
                if (Math.Abs(cross.X) < epsilon && Math.Abs(cross.Y) < epsilon && Math.Abs(cross.Z) < epsilon)
                {
                    dot = 0.0;
                }
            }

            return dot >= 0.0;
        }

        public bool GetIntersectionWithPlane(Plane plane, out Line intersection)
        {
            intersection = null;
            plane.GetIntersectionWithLimitedLine(new Line(P1, P2), out var intersection12);
            plane.GetIntersectionWithLimitedLine(new Line(P2, P3), out var intersection23);
            plane.GetIntersectionWithLimitedLine(new Line(P3, P1), out var intersection31);
            // Takes the first pair of edges that meet the plane, checked in the order 12/23,
            // 23/31, 31/12.
            if (intersection12 != null && intersection23 != null)
            {
                intersection = new Line(intersection12, intersection23);
                return true;
            }

            if (intersection23 != null && intersection31 != null)
            {
                intersection = new Line(intersection23, intersection31);
                return true;
            }

            if (intersection31 != null && intersection12 != null)
            {
                intersection = new Line(intersection31, intersection12);
                return true;
            }

            return false;
        }

        public bool GetIntersectionWithLimitedLine(Line line, out Vertex outIntersection)
        {
            // Tests the plane hit, then the inside test, then the segment bounds. && stops at the
            // first failure, so IsPointInside never receives a null point.
            var intersects = GetIntersectionOfPlaneWithLine(line.StartPoint, line.Vector, out outIntersection) &&
                       IsPointInside(outIntersection) &&
                       outIntersection.IsBetweenPoints(line.StartPoint, line.EndPoint);
            if (!intersects)
            {
                outIntersection = null;
            }

            return intersects;
        }

        /// <summary>
        /// Like the limited-line version but for an infinite line, so hits at any t are kept.
        /// </summary>
        public bool GetIntersectionWithLine(Vertex linePoint, Vertex lineVect, out Vertex outIntersection)
        {
            var intersects = GetIntersectionOfPlaneWithLine(linePoint, lineVect, out outIntersection) &&
                       IsPointInside(outIntersection);
            if (!intersects)
            {
                outIntersection = null;
            }

            return intersects;
        }

        public bool GetIntersectionOfPlaneWithLine(Vertex linePoint, Vertex lineVect, out Vertex outIntersection)
        {
            outIntersection = null;
            var unitNormal = new Vertex(Normal);
            unitNormal.Normalize();
            var denominator = unitNormal.DotProduct(lineVect);
            // Zero only for a line exactly parallel to the plane, and such a line gets no hit even
            // when it lies in the plane.
            if (denominator == 0.0)
            {
                return false;
            }

            var planeOffset = P1.DotProduct(unitNormal);
            // Solves n·(linePoint + t·lineVect) = n·P1 with the unit normal n. Example: a triangle
            // in z = 0, counter-clockwise seen from +Z, linePoint (1,1,3) and lineVect (0,0,-2)
            // give denominator -2, offset 0, t = 1.5 and a hit at (1,1,0).
            var t = -(unitNormal.DotProduct(linePoint) - planeOffset) / denominator;
            outIntersection = linePoint + lineVect * t;
            return true;
        }

        public BoundingBox GetBoundingBox()
        {
            var boundingBox = new BoundingBox(P1);
            boundingBox.Add(P2);
            boundingBox.Add(P3);
            return boundingBox;
        }

        /// <summary>
        /// Calls Clone on each vertex instead of sharing them as the copy constructor does.
        /// </summary>
        public Triangle Clone()
        {
            return new Triangle(P1.Clone(), P2.Clone(), P3.Clone());
        }
    }
}
