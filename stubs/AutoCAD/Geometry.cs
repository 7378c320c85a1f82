// Stand-in for the CAD geometry library (Autodesk.AutoCAD.Geometry): points, vectors, 4x4
// transformation matrices and extents, with the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        [JsonConstructor]
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public struct Point3d
    {
        [JsonConstructor]
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d TransformBy(Matrix3d transform)
        {
            return transform.Apply(this, 1);
        }

        public double DistanceTo(Point3d point)
        {
            return (this - point).Length;
        }

        public static Point3d operator +(Point3d point, Vector3d vector)
        {
            return new Point3d(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        }

        public static Vector3d operator -(Point3d a, Point3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        /// <summary>
        /// Points closer than 1e-10 count as equal, so a point that went through a transform and
        /// back still equals the original.
        /// </summary>
        public static bool operator ==(Point3d a, Point3d b)
        {
            return (a - b).Length <= 1e-10;
        }

        public static bool operator !=(Point3d a, Point3d b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3d other && X == other.X && Y == other.Y && Z == other.Z;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }
    }

    public struct Vector3d
    {
        [JsonConstructor]
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        [JsonIgnore]
        public double Length => Math.Sqrt(DotProduct(this));

        public double DotProduct(Vector3d v)
        {
            return X * v.X + Y * v.Y + Z * v.Z;
        }

        public Vector3d MultiplyBy(double factor)
        {
            return new Vector3d(X * factor, Y * factor, Z * factor);
        }

        internal Vector3d Add(Vector3d v)
        {
            return new Vector3d(X + v.X, Y + v.Y, Z + v.Z);
        }

        internal Vector3d CrossProduct(Vector3d v)
        {
            return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        }

        /// <summary>
        /// The x axis of the plane with this normal, by the arbitrary axis rule of the drawing
        /// exchange format: world Y crossed with the normal when the normal is near world Z, world
        /// Z crossed with it otherwise.
        /// </summary>
        internal Vector3d PlaneXAxis()
        {
            var n = this / Length;
            var x = Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? YAxis.CrossProduct(n) : new Vector3d(0, 0, 1).CrossProduct(n);
            return x / x.Length;
        }

        public static Vector3d operator /(Vector3d v, double divisor)
        {
            return new Vector3d(v.X / divisor, v.Y / divisor, v.Z / divisor);
        }
    }

    /// <summary>
    /// A 4x4 matrix in rows; the last row of every matrix built here is 0 0 0 1.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public struct Matrix3d
    {
        [JsonProperty("Rows")]
        private double[] elements;

        private Matrix3d(double[] elements)
        {
            this.elements = elements;
        }

        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });

        private double[] E => elements ?? Identity.elements;

        /// <summary>
        /// Turns by angle radians, counter-clockwise looking down the axis, about the line through
        /// center along axis.
        /// </summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            var u = axis / axis.Length;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new[]
            {
                t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y,
                t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X,
                t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c,
            };
            var e = new double[16];
            for (var i = 0; i < 3; i++)
            {
                e[i * 4] = r[i * 3];
                e[i * 4 + 1] = r[i * 3 + 1];
                e[i * 4 + 2] = r[i * 3 + 2];
                // The centre stays where it is: t = c - R c.
                e[i * 4 + 3] = (i == 0 ? center.X : i == 1 ? center.Y : center.Z) - r[i * 3] * center.X - r[i * 3 + 1] * center.Y - r[i * 3 + 2] * center.Z;
            }
            e[15] = 1;
            return new Matrix3d(e);
        }

        public static Matrix3d Displacement(Vector3d vector)
        {
            var e = Identity.elements;
            e[3] = vector.X;
            e[7] = vector.Y;
            e[11] = vector.Z;
            return new Matrix3d(e);
        }

        public Matrix3d Inverse()
        {
            var a = E;
            // The 3x3 part is inverted through its cofactors, then the translation is undone.
            var c = new[]
            {
                a[5] * a[10] - a[6] * a[9], a[2] * a[9] - a[1] * a[10], a[1] * a[6] - a[2] * a[5],
                a[6] * a[8] - a[4] * a[10], a[0] * a[10] - a[2] * a[8], a[2] * a[4] - a[0] * a[6],
                a[4] * a[9] - a[5] * a[8], a[1] * a[8] - a[0] * a[9], a[0] * a[5] - a[1] * a[4],
            };
            var det = a[0] * c[0] + a[1] * c[3] + a[2] * c[6];
            var e = new double[16];
            for (var i = 0; i < 3; i++)
            {
                for (var j = 0; j < 3; j++)
                {
                    e[i * 4 + j] = c[i * 3 + j] / det;
                }
                e[i * 4 + 3] = -(e[i * 4] * a[3] + e[i * 4 + 1] * a[7] + e[i * 4 + 2] * a[11]);
            }
            e[15] = 1;
            return new Matrix3d(e);
        }

        /// <summary>
        /// A vector is turned and scaled but not moved.
        /// </summary>
        public static Vector3d operator *(Matrix3d matrix, Vector3d vector)
        {
            var p = matrix.Apply(new Point3d(vector.X, vector.Y, vector.Z), 0);
            return new Vector3d(p.X, p.Y, p.Z);
        }

        /// <summary>
        /// The product applies the right matrix first, then the left one.
        /// </summary>
        public static Matrix3d operator *(Matrix3d first, Matrix3d second)
        {
            return Multiply(first, second);
        }

        /// <summary>
        /// The product applies second first, then first.
        /// </summary>
        internal static Matrix3d Multiply(Matrix3d first, Matrix3d second)
        {
            double[] a = first.E, b = second.E;
            var e = new double[16];
            for (var i = 0; i < 4; i++)
            {
                for (var j = 0; j < 4; j++)
                {
                    e[i * 4 + j] = a[i * 4] * b[j] + a[i * 4 + 1] * b[4 + j] + a[i * 4 + 2] * b[8 + j] + a[i * 4 + 3] * b[12 + j];
                }
            }
            return new Matrix3d(e);
        }

        internal Point3d Apply(Point3d p, double w)
        {
            var e = E;
            return new Point3d(
                e[0] * p.X + e[1] * p.Y + e[2] * p.Z + e[3] * w,
                e[4] * p.X + e[5] * p.Y + e[6] * p.Z + e[7] * w,
                e[8] * p.X + e[9] * p.Y + e[10] * p.Z + e[11] * w);
        }
    }

    public struct Scale3d
    {
        public Scale3d(double factor)
            : this(factor, factor, factor)
        {
        }

        [JsonConstructor]
        public Scale3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public class Point3dCollection : Collection<Point3d>
    {
        public Point3dCollection()
        {
        }

        public Point3dCollection(Point3d[] points)
            : base(new List<Point3d>(points))
        {
        }
    }

    public class Int32Collection : Collection<int>
    {
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }

        /// <summary>
        /// The smallest box around the points, or null when there are none.
        /// </summary>
        internal static Extents3d? Of(IEnumerable<Point3d> points)
        {
            var list = points.ToList();
            if (list.Count == 0)
            {
                return null;
            }

            return new Extents3d(
                new Point3d(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)),
                new Point3d(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z)));
        }
    }
}
