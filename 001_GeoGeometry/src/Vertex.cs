/*
 * Defines a mutable 3D point and vector class with component-wise arithmetic, exact and rounded
 * equality in 3D or XY only, distances, angles and an in-place XY rotation, plus an equality
 * comparer for hashed collections. The triangulation code relies mainly on Equals2D with two
 * decimals, on copying through the Vertex(Vertex) constructor, and on GetDistance. The operators,
 * To2D and GetUnitVector return new instances, while Round, Normalize and RotateXYBy change the
 * vertex itself.
 */
using System;
using System.Collections.Generic;

namespace Geo.Geometry
{
    #region VertexEqualityComparer class

    //Сравнение вершин. Правильный способ относительно примитивного Equals
    public class VertexEqualityComparer : IEqualityComparer<Vertex>
    {
        /// <summary>
        /// Uses exact 3D equality through the instance Equals(Vertex). The hash combines only X and
        /// Y, which stays consistent because exactly equal vertices share X and Y; vertices
        /// differing only in Z land in the same bucket.
        /// </summary>
        public bool Equals(Vertex a, Vertex b)
        {
            return a.Equals(b);
        }

        public int GetHashCode(Vertex item)
        {
            return item.X.GetHashCode() ^ item.Y.GetHashCode();
        }
    }

    #endregion

    /// <summary>
    /// Вершина (координата) - структура, используется для понимания трех координат системы и суммы значений
    /// </summary>
    [Serializable]
    public sealed class Vertex
    {
        #region Свойства

        private double _x;

        public double X
        {
            get { return _x; }
            set { _x = value; }
        }

        private double _y;

        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }

        private double _z;

        public double Z
        {
            get { return _z; }
            set { _z = value; }
        }

        /// <summary>
        /// A NaN Z marks a vertex without height; Length and LengthSQ then use X and Y only instead
        /// of returning NaN. Example: (3, 4, NaN) has Length 5.
        /// </summary>
        public double Length
        {
            get
            {
                if (double.IsNaN(Z))
                {
                    return Math.Sqrt(X * X + Y * Y);
                }

                return Math.Sqrt(X * X + Y * Y + Z * Z);
            }
        }

        public double LengthSQ
        {
            get
            {
                if (double.IsNaN(Z))
                {
                    return X * X + Y * Y;
                }

                return X * X + Y * Y + Z * Z;
            }
        }

        /// <summary>
        /// Returns a new instance on each call, so changing the result does not affect later calls.
        /// </summary>
        public static Vertex Zero
        {
            get { return new Vertex(0.0, 0.0, 0.0); }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Leaves X, Y and Z at 0.
        /// </summary>
        public Vertex()
        {
        }

        /// <summary>
        /// Загоняем в вершину трехмерные координаты
        /// </summary>
        /// <param name="x">Координата OX</param>
        /// <param name="y">Координата OY</param>
        /// <param name="z">Координата OZ (Возможно NotANumber)</param>
        public Vertex(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vertex(double x, double y)
        {
            X = x;
            Y = y;
            Z = 0;
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="pnt">Вершина для копирования</param>
        public Vertex(Vertex pnt)
        {
            // A null source yields (0, 0, 0) rather than an exception.
            if (pnt is null)
            {
                return;
            }

            X = pnt.X;
            Y = pnt.Y;
            Z = pnt.Z;
        }

        /// <summary>
        /// The array needs at least three elements; indices 0, 1 and 2 become X, Y and Z.
        /// </summary>
        public Vertex(double[] pos)
            : this(pos[0], pos[1], pos[2])
        {
        }

        #endregion

        #region Конвертация, а точнее вывод координат

        /// <summary>
        /// Для вывода координат чему-нибудь вывести, в консоль или файлы
        /// </summary>
        /// <returns>Строковое представление вершины</returns>
        public override string ToString()
        {
            // Formats numbers with the current culture, so the decimal separator depends on the
            // machine's settings; fields are separated by semicolons.
            return String.Format("{0};{1};{2}", X, Y, Z);
        }

        /// <summary>
        /// Определение двухмерной вершины (то есть координата Z равна 0)
        /// </summary>
        public Vertex To2D()
        {
            // Returns a copy with Z set to 0 and leaves this vertex unchanged.
            Vertex res = new Vertex(this);
            res.Z = 0;
            return res;
        }

        /// <summary>
        /// Как конструктор копирования. Создает соствершину
        /// </summary>
        public Vertex Clone()
        {
            // A shallow copy is complete here, since the class holds only three doubles.
            return this.MemberwiseClone() as Vertex;
        }


        /// <summary>
        /// Treats the vertex as a direction with Y up. The returned Y is atan2(X, Z) in degrees,
        /// and the returned X is the angle from the Y axis minus 90; both are wrapped into [0,
        /// 360), and the result's Z stays 0. Example: (1, 0, 0) gives Y 90 and X 0; (0, 1, 0) gives
        /// Y 0 and X 270, because -90 wraps.
        /// </summary>
        public Vertex GetHorizontalAngle()
        {
            Vertex angles = new Vertex();

            //horizontal angle = aziuth
            double temp = Math.Atan2(X, Z) * 57.29577951308232; //rad to degrees

            angles.Y = temp;

            if (angles.Y < 0)
            {
                angles.Y += 360;
            }

            if (angles.Y >= 360)
            {
                angles.Y -= 360;
            }

            temp = Math.Sqrt(X * X + Z * Z);
            angles.X = (Math.Atan2(temp, Y) * 57.29577951308232 - 90.0);

            if (angles.X < 0)
            {
                angles.X += 360;
            }

            if (angles.X >= 360)
            {
                angles.X -= 360;
            }

            return angles;
        }
        #endregion

        #region Преопределения операторов

        /// <summary>
        /// Каждый член вершины умножаем на переменную типа double.
        /// </summary>
        /// <param name="a">Вершина для домножения</param>
        /// <param name="value">Переменная на которую домножаются компоненты вершины</param>
        /// <returns>Готовый вектор</returns>
        public static Vertex operator *(Vertex a, double value)
        {
            // Every component, Z included, is scaled, so a NaN Z stays NaN in the result.
            return new Vertex() { X = a.X * value, Y = a.Y * value, Z = a.Z * value };
        }

        /// <summary>
        /// Порядок множителей роли не играет
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="a">Вершина для домножения</param>
        /// <returns>Готовый вектор</returns>
        public static Vertex operator *(double value, Vertex a)
        {
            return a * value;
        }

        public static Vertex operator -(Vertex a, Vertex b)
        {
            return new Vertex() { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };
        }

        public static Vertex operator +(Vertex a, Vertex b)
        {
            return new Vertex() { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };
        }

        public static Vertex operator /(Vertex a, double digit)
        {
            // Division by zero follows double rules and gives infinities or NaN, not an exception.
            return new Vertex() { X = a.X / digit, Y = a.Y / digit, Z = a.Z / digit };
        }

        /// <summary>
        /// Index 0, 1 and 2 map to X, Y and Z; any other value throws, on both get and set.
        /// </summary>
        public double this[uint index]
        {
            get
            {
                if (index == 0)
                {
                    return X;
                }

                if (index == 1)
                {
                    return Y;
                }

                if (index == 2)
                {
                    return Z;
                }

                throw new Exception("Vertex index out of bounds");
            }
            set
            {
                if (index == 0)
                {
                    X = value;
                }
                else if (index == 1)
                {
                    Y = value;
                }
                else if (index == 2)
                {
                    Z = value;
                }
                else
                {
                    throw new Exception("Vertex index out of bounds");
                }
            }
        }

        #endregion

        #region Round

        /// <summary>
        ///Округление координат вершины
        /// </summary>
        /// <param name="d">тысячные etc</param>
        public void Round(int d)
        {
            // Rounds in place using Math.Round's default midpoint rule, which rounds halves to
            // even.
            X = Math.Round(X, d);
            Y = Math.Round(Y, d);
            Z = Math.Round(Z, d);
        }

        #endregion

        #region Equals

        /// <summary>
        /// Сравнивает на полное совпадение координат (точно точно без округления на 100500 знаков
        /// </summary>
        /// <param name="b">Вершина для сравнения</param>
        public bool Equals(Vertex b)
        {
            return Equals(this, b);
        }

        public bool Equals(Vertex b, int round)
        {
            return Equals(this, b, round);
        }

        public bool Equals2D(Vertex b)
        {
            return Equals2D(this, b);
        }

        public bool Equals2D(Vertex b, int round)
        {
            return Equals2D(this, b, round);
        }

        public static bool Equals(Vertex a, Vertex b)
        {
            // The class declares no == operator, so this compares references: the same instance or
            // two nulls count as equal, and a single null does not. The coordinate test is exact,
            // so 0.1 + 0.2 and 0.3 differ.
            if (a == b)
            {
                return true;
            }

            if (a is null)
            {
                return false;
            }

            if (b is null)
            {
                return false;
            }

            if ((a.X != b.X) || (a.Y != b.Y) || (a.Z != b.Z))
            {
                return false;
            }

            return true;
        }

        public static bool Equals(Vertex a, Vertex b, int round)
        {
            // Compares coordinates after rounding each to round decimals, halves to even, so it
            // tests shared rounding buckets rather than a distance. Example with round 2: 1.234
            // and 1.2349 both give 1.23 and match, while 1.234 and 1.236, only 0.002 apart, give
            // 1.23 and 1.24 and do not.
            if (a == b)
            {
                return true;
            }

            if (a is null)
            {
                return false;
            }

            if (b is null)
            {
                return false;
            }

            if (Math.Round(a.X, round, MidpointRounding.ToEven) != Math.Round(b.X, round, MidpointRounding.ToEven) ||
                Math.Round(a.Y, round, MidpointRounding.ToEven) != Math.Round(b.Y, round, MidpointRounding.ToEven) ||
                Math.Round(a.Z, round, MidpointRounding.ToEven) != Math.Round(b.Z, round, MidpointRounding.ToEven))
            {
                return false;
            }

            return true;
        }

        public static bool Equals2D(Vertex a, Vertex b)
        {
            // Same exact test as Equals, with Z ignored.
            if (a == b)
            {
                return true;
            }

            if (a is null)
            {
                return false;
            }

            if (b is null)
            {
                return false;
            }

            if ((a.X != b.X) || (a.Y != b.Y))
            {
                return false;
            }

            return true;
        }

        public static bool Equals2D(Vertex a, Vertex b, int round)
        {
            // The XY-only form of the rounded test; the triangulation code calls it with round 2
            // to merge points and match vertices.
            if (a == b)
            {
                return true;
            }

            if (a is null)
            {
                return false;
            }

            if (b is null)
            {
                return false;
            }

            if (Math.Round(a.X, round, MidpointRounding.ToEven) != Math.Round(b.X, round, MidpointRounding.ToEven) ||
                Math.Round(a.Y, round, MidpointRounding.ToEven) != Math.Round(b.Y, round, MidpointRounding.ToEven))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Скалярное произведение и векторное произведение

        public double DotProduct(Vertex vert)
        {
            return X * vert.X + Y * vert.Y + Z * vert.Z;
        }

        public static double DotProduct(Vertex vert1, Vertex vert2)
        {
            return vert2.X * vert1.X + vert2.Y * vert1.Y + vert2.Z * vert1.Z;
        }

        public Vertex CrossProduct(Vertex vert)
        {
            // Right-handed cross product; example: (1, 0, 0) × (0, 1, 0) = (0, 0, 1).
            Vertex res = new Vertex(Y * vert.Z - Z * vert.Y, Z * vert.X - X * vert.Z, X * vert.Y - Y * vert.X);
            return res;
        }

        #endregion

        /// <summary>
        /// Знаю, что есть нормализация, однако между интервалом (0...1)
        /// </summary>
        public Vertex GetUnitVector()
        {
            // Returns a copy scaled to length 1; a zero vector comes back unchanged as a copy
            // instead of being divided by zero. Normalize below does the same in place.
            Vertex res = new Vertex(this);
            double len = res.Length;
            if (len == 0)
            {
                return res;
            }

            res.X = res.X / len;
            res.Y = res.Y / len;
            res.Z = res.Z / len;
            return res;
        }

        public void Normalize()
        {
            double length = Length;
            if (length == 0)
            {
                return;
            }

            X /= length;
            Y /= length;
            Z /= length;
        }

        public bool IsBetweenPoints(Vertex start, Vertex end)
        {
            double x = X, xEnd = end.X, xStart = start.X;
            double y = Y, yEnd = end.Y, yStart = start.Y;
            double z = Z, zEnd = end.Z, zStart = start.Z;

            // Checks in 3D that the distances to start and end sum to the start–end distance
            // within 0.000001, which holds only for points on the segment between them, ends
            // included.
            double ABDist = Math.Sqrt((xEnd - xStart) * (xEnd - xStart) + (yEnd - yStart) * (yEnd - yStart) +
                (zEnd - zStart) * (zEnd - zStart));
            double APDist = Math.Sqrt((x - xStart) * (x - xStart) + (y - yStart) * (y - yStart) +
                (z - zStart) * (z - zStart));
            double BPDist = Math.Sqrt((xEnd - x) * (xEnd - x) + (yEnd - y) * (yEnd - y) + (zEnd - z) * (zEnd - z));

            double tolerance = 0.000001;
            {
                if (Math.Abs(ABDist - (APDist + BPDist)) > tolerance)
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsBetweenPoints2D(Vertex begin, Vertex end)
        {
            begin = begin.To2D();
            end = end.To2D();
            Vertex point = this.To2D();

            // Works in XY only. tmp is twice the signed triangle area, so the 0.005 limit becomes
            // a tighter distance as the segment grows longer; the point must also lie no further
            // from either end than the segment length plus 0.005. Example: for begin (0,0) and end
            // (10,0), point (5, 0.0004) gives tmp 0.004 and passes, while (5, 0.001) gives 0.01
            // and fails.
            double tmp = ((end.X - begin.X) * (point.Y - begin.Y)) - ((point.X - begin.X) * (end.Y - begin.Y));

            //мягкий режим определения
            double tolerance = (end - begin).Length + 0.005;
            return Math.Abs(tmp) < 0.005 && (point.GetDistance(begin) <= tolerance && point.GetDistance(end) <= tolerance);
        }

        public double GetDistance(Vertex other)
        {
            // A 3D distance; a NaN Z on either side makes the result NaN, unlike Length.
            return (Math.Sqrt(Math.Pow((other.X - this.X), 2) + Math.Pow((other.Y - this.Y), 2) +
                Math.Pow((other.Z - this.Z), 2)));
        }

        public double GetDistance2D(Vertex other)
        {
            return (Math.Sqrt(Math.Pow((other.X - this.X), 2) + Math.Pow((other.Y - this.Y), 2)));
        }

        public void RotateXYBy(double degrees, Vertex origin)
        {
            // Rotates counter-clockwise by degrees around origin in the XY plane, in place, with Z
            // unchanged. Example: (1, 0) turned 90 degrees about (0, 0) ends at about (0, 1), with
            // a tiny floating error in X.
            double theta = (degrees / 180.0) * Math.PI;
            double costheta = Math.Cos(theta);
            double sintheta = Math.Sin(theta);

            X -= origin.X;
            Y -= origin.Y;
            double xx = (X * costheta) - (Y * sintheta);
            double yy = (X * sintheta) + (Y * costheta);

            X = xx + origin.X;
            Y = yy + origin.Y;
        }

        public double GetAngleVerticalAxis() //from positive y axis to x axis
        {
            // Angle in degrees from +Y toward +X, in (-180, 180]: (1, 1) gives 45 and (-1, 0)
            // gives -90.
            return Math.Atan2(this.X, this.Y) / Math.PI * 180;
        }

        public double GetAngleBetween(Vertex other)
        {
            // The same measure applied to the vector from other to this: other (0, 0) and this (0,
            // 1) give 0.
            return Math.Atan2(this.X - other.X, this.Y - other.Y) / Math.PI * 180;
        }
    }
}
