/*
 * Represents an infinite plane and intersects it with lines, segments and other planes. A line is
 * a point plus a direction vector. A segment is a Line whose StartPoint and Vector go through the
 * infinite-line test first, and the hit is then checked against its endpoints. Every intersection
 * method leaves its out values null when it returns false, so callers may test the out value
 * instead of the result.
 */
using System;

namespace Geo.Geometry
{
    /// <summary>
    /// A plane in the form Normal·p + D = 0. Normal need not be unit length; GetDistanceTo
    /// divides by it.
    /// </summary>
    public sealed class Plane
    {
        public Vertex Normal { get; set; }
        public double D { get; set; }

        /// <summary>
        /// D is derived from a point on the plane, and nvector is kept as given, without
        /// normalizing it.
        /// </summary>
        public Plane(Vertex point, Vertex nvector)
        {
            Normal = nvector;
            RecalculateD(point);
        }

        public Plane(Vertex nvect, double d)
        {
            Normal = nvect;
            D = d;
        }

        /// <summary>
        /// The normal follows the winding point1→point2→point3 and is normalized in place before D
        /// is derived, so D becomes a signed offset along a unit normal.
        /// </summary>
        public Plane(Vertex point1, Vertex point2, Vertex point3)
        {
            Normal = (point2 - point1).CrossProduct(point3 - point1);
            Normal.Normalize();
            RecalculateD(point1);
        }

        public bool GetIntersectionWithLine(Vertex linePoint, Vertex lineVect, out Vertex outIntersection)
        {
            outIntersection = null;
            var denominator = Normal.DotProduct(lineVect);
            // An exactly zero denominator means the line is parallel to the plane, including a
            // line lying in it, and both cases return false.
            if (denominator == 0.0)
            {
                return false;
            }

            // Solves Normal·(linePoint + t·lineVect) + D = 0 for t. Example: Normal (0,0,1), D 0,
            // point (0,0,5), vector (0,0,-1) give t = -5/-1 = 5 and a hit at (0,0,0).
            var t = -(Normal.DotProduct(linePoint) + D) / denominator;
            outIntersection = linePoint + lineVect * t;
            return true;
        }

        public bool GetIntersectionWithLimitedLine(Line line, out Vertex outIntersection)
        {
            var intersects =
                GetIntersectionWithLine(line.StartPoint, line.Vector, out outIntersection) &&
                outIntersection.IsBetweenPoints(line.StartPoint, line.EndPoint);
            if (!intersects)
            {
                outIntersection = null;
            }

            return intersects;
        }

        public bool ExistsIntersection(Plane other)
        {
            // The cross product of the normals is zero only for parallel planes. Comparing against
            // double.Epsilon counts any nonzero length as intersecting.
            return other.Normal.CrossProduct(Normal).Length > double.Epsilon;
        }

        public bool GetIntersectionWithPlane(Plane other, out Vertex outLinePoint, out Vertex outLineVect)
        {
            outLinePoint = null;
            outLineVect = null;
            var a = Normal.LengthSQ;
            var normalsDot = Normal.DotProduct(other.Normal);
            var b = other.Normal.LengthSQ;
            // By Lagrange's identity this equals |N1×N2|², so it is zero exactly when the normals
            // are parallel.
            var determinant = a * b - normalsDot * normalsDot;
            if (Math.Abs(determinant) < double.Epsilon)
            {
                return false;
            }

            var invDeterminant = 1.0 / determinant;
            // The line point is taken as c1·N1 + c2·N2, which must satisfy both plane equations.
            // c1 and c2 solve that 2×2 system by Cramer's rule.
            var c1 = (b * -D + normalsDot * other.D) * invDeterminant;
            var c2 = (a * -other.D + normalsDot * D) * invDeterminant;
            // The direction is the raw cross product of the normals and is not normalized.
            outLineVect = Normal.CrossProduct(other.Normal);
            outLinePoint = Normal * c1 + other.Normal * c2;
            return true;
        }

        public double GetDistanceTo(Vertex point)
        {
            // D belongs to the raw normal, so both are divided by its length.
            return Math.Abs(point.DotProduct(Normal) + D) / Normal.Length;
        }

        public bool Equals(Plane other, int round)
        {
            return Normal.Equals(other.Normal, round) && Math.Round(D, round) == Math.Round(other.D, round);
        }

        private void RecalculateD(Vertex MPoint)
        {
            // Chooses D so that MPoint satisfies Normal·MPoint + D = 0, so Normal must be set
            // before this runs.
            D = -MPoint.DotProduct(Normal);
        }
    }
}
