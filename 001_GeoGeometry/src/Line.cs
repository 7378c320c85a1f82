/*
 * Straight segment between two public, mutable Vertex endpoints, with helpers for 2D intersection,
 * distance, projection, splitting and angles. Intersect2D is the core: it solves the two infinite
 * lines in XY and returns a point on this line with its parameter, where 0 is StartPoint and 1 is
 * EndPoint. The closest-point and distance methods rotate a copy of this line by -90 degrees to
 * get a perpendicular through the query point, intersect it with this line, and clamp to the ends
 * by the parameter. Some measures are 3D (Length, GetDistance) and others use XY only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geo.Geometry
{
    /// <summary>
    /// 线段
    /// </summary>
    public sealed class Line
    {
        /// <summary>
        /// 起点
        /// </summary>
        public Vertex StartPoint;

        /// <summary>
        /// 终点
        /// </summary>
        public Vertex EndPoint;

        /// <summary>
        /// 重载方法
        /// </summary>
        public Line()
        {
            StartPoint = new Vertex();
            EndPoint = new Vertex();
        }

        /// <summary>
        /// 通过传入的线段构建
        /// </summary>
        public Line(Line line)
        {
            StartPoint = new Vertex(line.StartPoint);
            EndPoint = new Vertex(line.EndPoint);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="end">终点</param>
        public Line(Vertex start, Vertex end)
        {
            StartPoint = new Vertex(start);
            EndPoint = new Vertex(end);
        }

        /// <summary>
        /// 重载方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("[{0}] [{1}]", StartPoint.ToString(), EndPoint.ToString());
        }

        /// <summary>
        /// 向量
        /// </summary>
        public Vertex Vector
        {
            get { return EndPoint - StartPoint; }
        }

        /// <summary>
        /// 线段长度
        /// </summary>
        public double Length
        {
            // This is the full 3D length, while the intersection and projection math uses only X
            // and Y; a segment that changes only in Z has a nonzero Length but zero XY length.
            get { return Math.Sqrt(Math.Pow((StartPoint.X - EndPoint.X), 2) + Math.Pow((StartPoint.Y - EndPoint.Y), 2) + Math.Pow((StartPoint.Z - EndPoint.Z), 2)); }
        }
        /// <summary>
        /// 中心点
        /// </summary>
        public Vertex Center
        {
            get { return (StartPoint + EndPoint) / 2; }
        }

        /// <summary>
        /// 归一化矢量
        /// </summary>
        /// <returns></returns>
        public Vertex GetUnitVector()
        {
            Vertex vector = Vector;
            double length = vector.Length;
            // A zero-length line returns its zero vector instead of dividing by zero.
            if (length == 0)
            {
                return vector;
            }
            vector.X = vector.X / length;
            vector.Y = vector.Y / length;
            vector.Z = vector.Z / length;
            return vector;
        }

        /// <summary>
        /// 获取线段上点
        /// </summary>
        /// <param name="t">参数</param>
        /// <returns></returns>
        public Vertex GetPointByParameter(double t)
        {
            // Linear in t and not clamped: t 0.5 gives the midpoint, and t 2 gives a point one
            // length beyond EndPoint.
            return (EndPoint - StartPoint) * t + StartPoint;
        }

        /// <summary>
        /// 求交点 2d
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public Vertex Intersect2D(Line line)
        {
            double parameter = 0;
            return Intersect2D(line, ref parameter);
        }

        /// <summary>
        /// 限制2d求交点 2d
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public Vertex IntersectLimit2D(Line line)
        {
            double parameter = 0;
            Vertex result = Intersect2D(line, ref parameter);
            // The parameter bounds the hit only along this line, so the point is also checked
            // against both segments in XY with IsPointOnLimitLine, which covers the other line's
            // extent.
            if (result == null || parameter < 0 || parameter > 1)
            {
                return null;
            }
            if (!To2D().IsPointOnLimitLine(result.To2D()) || !line.To2D().IsPointOnLimitLine(result.To2D()))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// 求交点 2d
        /// </summary>
        /// <param name="line">线段</param>
        /// <param name="parameter">交点参数位置</param>
        /// <returns></returns>
        public Vertex Intersect2D(Line line, ref double parameter)
        {
            parameter = 0;
            // When both lines are single points, they meet only if the points are equal under
            // Vertex.Equals, and a copy of the shared point is returned.
            if (line.Length == 0 && Length == 0)
            {
                if (line.StartPoint.Equals(StartPoint))
                {
                    return StartPoint.Clone();
                }
                return null;
            }
            // denominator是公式中的分母部分
            double denominator = (line.EndPoint.Y - line.StartPoint.Y) * (EndPoint.X - StartPoint.X) -
                                  (line.EndPoint.X - line.StartPoint.X) * (EndPoint.Y - StartPoint.Y);

            // numerator是ua的分子部分
            double ua =
                (line.EndPoint.X - line.StartPoint.X) * (StartPoint.Y - line.StartPoint.Y) -
                (line.EndPoint.Y - line.StartPoint.Y) * (StartPoint.X - line.StartPoint.X);

            // A zero denominator means the lines are parallel, collinear or degenerate. A point is
            // returned only when one line is a point lying on the other, so overlapping collinear
            // segments give null.
            if (denominator == 0)
            {
                if (Length == 0 && line.IsPointOnLine2D(StartPoint))
                {
                    return StartPoint.Clone();
                }
                else if (line.Length == 0 && IsPointOnLine2D(line.StartPoint))
                {
                    return line.StartPoint.Clone();
                }
                return null;
            }
            // The parameter runs along this line. For this (0,0)-(2,0) and line (1,-1)-(1,1), the
            // denominator is 2*2 = 4 and ua is 2, so the parameter is 0.5 and the point is (1,0).
            // The lines count as infinite here, and Z comes from this line.
            parameter = ua / denominator;
            return GetPointByParameter(parameter);
        }

        /// <summary>
        /// 以中心为基准向两端拉伸
        /// </summary>
        /// <param name="scale">拉伸比例</param>
        public void ScaleByCenter(double scale)
        {
            // Each end moves outward by scale/2 of the vector, so the new length is (1 + scale)
            // times the old. Scale 1 turns a length of 2 into 4, scale 0 leaves the line as it is,
            // and scale -1 collapses both ends onto the center.
            var vector = Vector * (scale / 2.0); //向量
            StartPoint -= vector;
            EndPoint += vector;
        }

        /// <summary>
        /// 点相对于线段的方位值
        /// </summary>
        /// <param name="point">坐标点</param>
        /// <returns></returns>
        public double GetPointOrientation(Vertex point)
        {
            // Z component of the 2D cross product of the line's direction and the point's offset
            // from StartPoint: one sign on each side, and 0 on the line. For (0,0)-(1,0), the
            // point (0,1) gives 1. The size is twice the triangle's area, so it grows with the
            // segment's length.
            return (EndPoint.X - StartPoint.X) * (point.Y - StartPoint.Y) - (point.X - StartPoint.X) * (EndPoint.Y - StartPoint.Y);
        }

        /// <summary>
        /// 判断点是否在线上（无限长线）
        /// </summary>
        /// <param name="point">点</param>
        /// <returns></returns>
        public bool IsPointOnLine2D(Vertex point)
        {
            // The 1e-6 limit applies to the cross product, not to a distance, so the allowed
            // offset from the line is 1e-6 divided by the segment's XY length.
            return Math.Abs(GetPointOrientation(point)) < 0.000001;
        }

        /// <summary>
        /// 判断点是否在线上（有限制范围的线段）
        /// </summary>
        /// <param name="point">点</param>
        /// <returns></returns>
        public bool IsPointOnLimitLine(Vertex point)
        {

            //X
            double x0 = point.X;
            double x1 = StartPoint.X;
            double x2 = EndPoint.X;
            //Y
            double y0 = point.Y;
            double y1 = StartPoint.Y;
            double y2 = EndPoint.Y;
            //Z
            double z0 = point.Z;
            double z1 = StartPoint.Z;
            double z2 = EndPoint.Z;

            double distance12 = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1) + (z2 - z1) * (z2 - z1));
            double distance01 = Math.Sqrt((x0 - x1) * (x0 - x1) + (y0 - y1) * (y0 - y1) + (z0 - z1) * (z0 - z1));
            double distance02 = Math.Sqrt((x2 - x0) * (x2 - x0) + (y2 - y0) * (y2 - y0) + (z2 - z0) * (z2 - z0));
            double error = 0.000001;
            // The point is on the segment when its distances to the two ends add up to the
            // segment's length within 1e-6; a point off the segment, or past an end, makes the sum
            // larger. All three distances are measured in 3D.
            if (Math.Abs(distance12 - (distance01 + distance02)) > error)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 线段上距离point最近的点
        /// </summary>
        /// <param name="point">给定点</param>
        /// <returns></returns>
        public Vertex GetClosestPoint(Vertex point)
        {
            Vertex c = point - StartPoint;
            Vertex v = EndPoint - StartPoint;
            // A zero-length line has only its start to offer.
            double d = v.Length;
            if (d == 0)
            {
                return StartPoint.Clone();
            }
            v = v / d;

            // Because v is now a unit vector, t is the distance along the line to the foot of the
            // perpendicular, so it is compared with d and not 1. For (0,0)-(4,0) and point (1,3),
            // t is 1 and the result is (1,0). Works in 3D.
            double t = v.DotProduct(c);
            if (t < 0.0)
            {
                return StartPoint.Clone();
            }
            if (t > d)
            {
                return EndPoint.Clone();
            }
            v = v * t;
            return StartPoint + v;
        }

        /// <summary>
        /// 两点距离
        /// </summary>
        /// <param name="point"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        double GetDistanceFromSQ(Vertex point, Vertex other)
        {
            return (point - other).LengthSQ;
        }

        /// <summary>
        /// 判断点是否在两个点的范围内
        /// </summary>
        /// <param name="point">点</param>
        /// <param name="begin">起点</param>
        /// <param name="end">终点</param>
        /// <returns></returns>
        bool IsBetweenPoints2D(Vertex point, Vertex begin, Vertex end)
        {
            // Tests along X unless the two points share an X, and then along Y; the bounds are
            // inclusive, and begin may lie on either side of end.
            if (begin.X != end.X)
            {
                return (begin.X <= point.X && point.X <= end.X) || (begin.X >= point.X && point.X >= end.X);
            }

            return (begin.Y <= point.Y && point.Y <= end.Y) || (begin.Y >= point.Y && point.Y >= end.Y);

        }

        /// <summary>
        /// 比较是否相等
        /// </summary>
        /// <param name="line">对象</param>
        /// <returns></returns>
        public bool Compare(Line line, int round)
        {
            // Endpoints may match in either direction, so a line and its Swap compare equal; round
            // is passed to each Vertex.Equals call.
            return (line.StartPoint.Equals(StartPoint, round) && line.EndPoint.Equals(EndPoint, round))
                || (line.StartPoint.Equals(EndPoint, round) && line.EndPoint.Equals(StartPoint, round));
        }

        /// <summary>
        /// 比较是否相等
        /// </summary>
        /// <param name="line">对象</param>
        /// <returns></returns>
        public bool Compare2d(Line line, int round)
        {
            // Same as Compare but through Equals2D, so Z is not compared.
            return (line.StartPoint.Equals2D(StartPoint, round) && line.EndPoint.Equals2D(EndPoint, round))
                || (line.StartPoint.Equals2D(EndPoint, round) && line.EndPoint.Equals2D(StartPoint, round));


        }

        /// <summary>     
        /// 直线绕给定点在XY平面内旋转
        /// </summary>
        /// <param name="degrees">旋转角度</param>
        /// <param name="origin">旋转中心</param> 
        public void RotateXYBy(double degrees, Vertex origin)
        {
            // Both ends turn about one separate copy of origin, so the caller's object is never
            // passed to Vertex.RotateXYBy, even when it is StartPoint or EndPoint.
            Vertex originCopy = origin.Clone();
            StartPoint.RotateXYBy(degrees, originCopy);
            EndPoint.RotateXYBy(degrees, originCopy);
        }

        /// <summary>
        /// 线段绕中心点旋转
        /// </summary>
        /// <param name="degrees"></param>
        public void RotateXYBy(double degrees)
        {
            // The midpoint is worked out before either end moves, so both ends rotate about the
            // same center.
            Vertex origin = (StartPoint + EndPoint) / 2;//center
            RotateXYBy(degrees, origin);
        }

        /// <summary>
        /// 反转180度
        /// </summary>
        public void Flip()
        {
            // Half a turn about the midpoint puts each end where the other one was in XY, which
            // reverses the line's direction.
            RotateXYBy(-180);
        }

        /// <summary>
        /// 获取与给定点距离最近的点
        /// </summary>
        /// <param name="vertex">给定顶点</param>
        /// <returns></returns>
        public Vertex GetClosestPoint2D(Vertex vertex)
        {
            //首先判断自身是一个垂直线段（长度为0也是其中之一）
            if (StartPoint.GetDistance2D(EndPoint) == 0)
            {
                // Only a zero XY length is caught here, meaning the ends differ at most in Z. The
                // StartPoint object itself is returned, not a copy.
                return StartPoint;
            }
            //转换为正常线段进行运算
            Line rotateLine = new Line(this);
            // A copy rotated -90 degrees about its midpoint points perpendicular to this line in
            // XY and keeps its length. Placed to start at vertex, it forms a perpendicular through
            // the query point.
            rotateLine.RotateXYBy(-90);
            Vertex moveUp = new Vertex(rotateLine.EndPoint - rotateLine.StartPoint);
            Line stepLine = new Line(vertex, vertex + moveUp);    //线段的D1 + 垂过来的线 
            double parameter = 0;
            // Intersecting the two infinite lines gives the foot of the perpendicular, which is
            // not clamped and may lie beyond either end of the segment.
            return Intersect2D(stepLine, ref parameter);


        }

        /// <summary>
        /// 获取移动最近点
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        public Vertex GetClosestPointLimit(Vertex vertex)
        {
            //首先判断自身是一个垂直线段（长度为0也是其中之一）
            if (StartPoint.GetDistance2D(EndPoint) == 0)
            {
                return StartPoint;
            }
            //转换为正常线段进行运算
            Line rotateLine = new Line(this);
            rotateLine.RotateXYBy(-90);
            Vertex moveUp = new Vertex(rotateLine.EndPoint - rotateLine.StartPoint);
            Line stepLine = new Line(vertex, vertex + moveUp);    //线段的D1 + 垂过来的线 
                                                                  //存在交点
            double parameter = 0;
            Vertex result = Intersect2D(stepLine, ref parameter);


            // With no intersection, the result falls back to the nearer end in XY, and EndPoint
            // wins a tie.
            if (result == null)
            {
                double disStart = vertex.GetDistance2D(StartPoint);
                double disEnd = vertex.GetDistance2D(EndPoint);
                if (disStart < disEnd)
                {
                    return StartPoint.Clone();
                }
                return EndPoint.Clone();
            }
            else if (parameter < 0)
            {
                // The parameter is measured along this line, so a value below 0 means the foot
                // lies before StartPoint, and the start is the nearest point of the segment.
                return StartPoint.Clone();
            }
            else if (parameter > 1)
            {
                return EndPoint.Clone();
            }
            return result;


        }

        /// <summary>
        /// 计算distance
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        public double GetDistance(Vertex vertex)
        {
            //首先判断自身是一个垂直线段（长度为0也是其中之一）
            if (StartPoint.GetDistance2D(EndPoint) == 0)
            {
                // This end case and the ones below use the 3D distance to an endpoint, while the
                // foot of the perpendicular is found in XY.
                return StartPoint.GetDistance(vertex);
            }
            //转换为正常线段进行运算
            Line rotateLine = new Line(this);
            rotateLine.RotateXYBy(-90);
            Vertex moveUp = new Vertex(rotateLine.EndPoint - rotateLine.StartPoint);
            Line stepLine = new Line(vertex, vertex + moveUp);    //线段的D1 + 垂过来的线 
                                                                  //存在交点
            double parameter = 0;
            Vertex result = Intersect2D(stepLine, ref parameter);
            if (result == null)
            {
                double disStart = vertex.GetDistance2D(StartPoint);
                double disEnd = vertex.GetDistance2D(EndPoint);
                // When no foot is found, the fallback uses XY distances to the two ends.
                return Math.Min(disStart, disEnd);
            }
            if (parameter < 0)
            {
                return StartPoint.GetDistance(vertex);
            }
            if (parameter > 1)
            {
                return EndPoint.GetDistance(vertex);
            }
            // Only this interior case is rounded to 4 decimals. The foot takes its Z from this
            // line, so any Z gap is included. For (0,0,0)-(4,0,0) and vertex (1,3,0), the foot is
            // (1,0,0) at parameter 0.25 and the result is 3.
            return Math.Round(Math.Sqrt((vertex.X - result.X) * (vertex.X - result.X) + (vertex.Y - result.Y) * (vertex.Y - result.Y) + (vertex.Z - result.Z) * (vertex.Z - result.Z)), 4);

        }

        /// <summary>
        /// 2D 
        /// </summary>
        /// <param name="vertex"></param>
        /// <returns></returns>
        public double GetDistance2D(Vertex vertex)
        {
            // The XY copies of the ends serve the end cases, so every result of this method
            // ignores Z.
            Vertex start2d = StartPoint.To2D();
            Vertex end2d = EndPoint.To2D();
            //首先判断自身是一个垂直线段（长度为0也是其中之一）
            if (StartPoint.GetDistance2D(EndPoint) == 0)
            {
                return start2d.GetDistance2D(vertex);
            }
            //转换为正常线段进行运算
            Line rotateLine = new Line(this);
            rotateLine.RotateXYBy(-90);
            Vertex moveUp = new Vertex(rotateLine.EndPoint - rotateLine.StartPoint);
            Line stepLine = new Line(vertex, vertex + moveUp);    //线段的D1 + 垂过来的线 
            double parameter = 0;
            Vertex result = Intersect2D(stepLine, ref parameter);
            if (result == null)
            {
                // Unlike GetDistance(Vertex), a missing intersection throws here instead of
                // falling back to an end.
                throw new Exception("Can find intersect");
            }
            else
            {
                if (parameter < 0)
                {
                    return start2d.GetDistance2D(vertex);
                }
                if (parameter > 1)
                {
                    return end2d.GetDistance2D(vertex);
                }
                return Math.Round(Math.Sqrt((vertex.X - result.X) * (vertex.X - result.X) + (vertex.Y - result.Y) * (vertex.Y - result.Y)), 4);
            }

        }

        /// <summary>
        /// 计算distance
        /// </summary>
        /// <param name="vertex"></param>
        /// <param name="closestPoint"></param>
        /// <returns></returns>
        public double GetDistance(Vertex vertex, out Vertex closestPoint)
        {
            closestPoint = null;
            //首先判断自身是一个垂直线段（长度为0也是其中之一）
            if (StartPoint.GetDistance2D(EndPoint) == 0)
            {
                // In the end cases closestPoint is StartPoint or EndPoint itself, not a copy, so
                // changing it moves this line.
                closestPoint = StartPoint;
                return StartPoint.GetDistance(vertex);
            }
            //转换为正常线段进行运算
            Line rotateLine = new Line(this);
            rotateLine.RotateXYBy(-90);
            Vertex moveUp = new Vertex(rotateLine.EndPoint - rotateLine.StartPoint);
            Line stepLine = new Line(vertex, vertex + moveUp);    //线段的D1 + 垂过来的线 
                                                                  //存在交点
            double parameter = 0;
            Vertex result = Intersect2D(stepLine, ref parameter);
            if (result == null)
            {
                throw new Exception("Can find intersect");
            }
            if (parameter < 0)
            {
                closestPoint = StartPoint;
                return StartPoint.GetDistance(vertex);
            }
            if (parameter > 1)
            {
                closestPoint = EndPoint;
                return EndPoint.GetDistance(vertex);
            }
            closestPoint = result;
            // Same 4-decimal rounding and Z handling as GetDistance(Vertex), and closestPoint is
            // the foot taken from this line.
            return Math.Round(Math.Sqrt((vertex.X - result.X) * (vertex.X - result.X) + (vertex.Y - result.Y) * (vertex.Y - result.Y) + (vertex.Z - result.Z) * (vertex.Z - result.Z)), 4);
        }

        /// <summary>
        /// 投影 值= this.startPoint + projectionFactor(p) * (EndPoint - StartPoint)
        /// </summary>
        /// <param name="p">坐标点</param>
        /// <returns></returns>
        public Vertex Project(Vertex p)
        {
            // Within precision 2 of either end, a copy of p is returned as it is rather than the
            // end point, so the result may sit slightly off the line.
            if (p.Equals(StartPoint, 2) || p.Equals(EndPoint, 2))
            {
                return new Vertex(p);
            }
            double r = ProjectionFactor(p);
            // Not clamped: for (0,0)-(4,0) and p (1,3), r is 0.25 and the result is (1,0), while a
            // p past an end gives r below 0 or above 1. Z is interpolated along this line.
            return this.StartPoint + r * (EndPoint - StartPoint);
        }

        /// <summary>
        /// 投影值
        /// </summary>
        /// <param name="p">坐标点</param>
        /// <returns></returns>
        public double ProjectionFactor(Vertex p)
        {
            // An exact match with an end returns 0 or 1 directly.
            if (p.Equals(StartPoint))
            {
                return 0;
            }
            if (p.Equals(EndPoint))
            {
                return 1;
            }

            double dx = EndPoint.X - StartPoint.X;
            double dy = EndPoint.Y - StartPoint.Y;
            double den = dx * dx + dy * dy;

            // XY dot product of p's offset with the direction, divided by the squared XY length; Z
            // does not enter.
            return ((p.X - StartPoint.X) * dx + (p.Y - StartPoint.Y) * dy) / den;
        }

        /// <summary>
        /// 线段拆分
        /// </summary>
        /// <param name="step">步长</param>
        /// <returns></returns>
        public List<Line> Split(double step)
        {
            List<Line> result = new List<Line>();
            // A step at least as long as the line gives a single copy of the line.
            if (step >= Length)
            {
                result.Add(new Line(this));
                return result;
            }

            double dt = step / Length;
            double accumulateT = 0;
            var startPoint = StartPoint;
            // Pieces advance along t in steps of step/Length, and the last piece always ends at
            // EndPoint, taking whatever length is left. A length of 10 with step 3 reaches t 0.3,
            // 0.6 and 0.9, giving pieces of length 3, 3, 3 and 1.
            while (accumulateT < 1)
            {
                accumulateT += dt;
                if (accumulateT >= 1)
                {
                    result.Add(new Line(startPoint, EndPoint));

                }
                else
                {
                    var endPoint = GetPointByParameter(accumulateT);
                    result.Add(new Line(startPoint, endPoint));
                    // Each piece starts at the previous piece's end point, so consecutive pieces
                    // meet exactly.
                    startPoint = endPoint;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取与水平轴的角度 -180,180
        /// </summary>
        /// <returns></returns>
        public double GetAngleBetweenLineAndHorAxis()
        {
            return GetAngleBetweenLineAndHorAxis(StartPoint, EndPoint);
        }

        /// <summary>
        /// 获取两个向量角度 0-180
        /// </summary>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public double GetAngleBetweenTwoVectors(Line vector2)
        {
            //有个向量长度为0,无法计算
            if (Length == 0 || vector2.Length == 0)
            {
                // A zero 3D length on either line returns 0 instead of reaching the division
                // below.
                return 0;
            }
            return GetAngleBetweenTwoVectors(Vector, vector2.Vector);
        }

        /// <summary>
        /// 获取两个向量角度 0-180
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static double GetAngleBetweenTwoVectors(Line vector1, Line vector2)
        {
            return GetAngleBetweenTwoVectors(vector1.Vector, vector2.Vector);

        }

        /// <summary>
        /// 获取两个向量角度 0-180
        /// </summary>
        /// <param name="vector1"></param>
        /// <param name="vector2"></param>
        /// <returns></returns>
        public static double GetAngleBetweenTwoVectors(Vertex vector1, Vertex vector2)
        {
            // Vectors equal at precision 4 return 0 directly, without going through Acos.
            if (vector1.Equals(vector2, 4))
            {
                return 0;
            }
            double vectorLength1 = Math.Sqrt(vector1.X * vector1.X + vector1.Y * vector1.Y);
            double vectorLength2 = Math.Sqrt(vector2.X * vector2.X + vector2.Y * vector2.Y);
            // Only X and Y are used. Acos gives 0 to 180 degrees, and the result is rounded to 4
            // decimals: (1,0) and (0,1) give 90, and opposite vectors give 180.
            double angle = Math.Acos((vector1.X * vector2.X + vector1.Y * vector2.Y) / (vectorLength1 * vectorLength2)) * 180 / Math.PI;
            while (angle < 0)
            {
                angle += 360;
            }
            while (angle > 360)
            {
                angle -= 360;
            }
            return Math.Round(angle, 4);

        }

        /// <summary>
        /// 获取直线与水平轴的夹角
        /// </summary>
        /// <param name="startPoint">起始点</param>
        /// <param name="endPoint">终点</param>
        /// <returns></returns>
        public static double GetAngleBetweenLineAndHorAxis(Vertex startPoint, Vertex endPoint)
        {
            // Equal points give 0 instead of Atan2 of two zeros.
            if (startPoint.Equals(endPoint))
            {
                return 0;
            }

            // Degrees from +X in XY, from -180 to 180: (0,0) to (0,1) gives 90, and (0,0) to
            // (-1,0) gives 180.
            return Math.Atan2(endPoint.Y - startPoint.Y, endPoint.X - startPoint.X) / Math.PI * 180;
        }

        /// <summary>
        /// 获取直线与竖直轴的夹角
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public static double GetAngleBetweenLineAndVertAxis(Vertex startPoint, Vertex endPoint)
        {
            // The arguments are swapped relative to the horizontal version, so the angle is
            // measured from +Y and grows toward +X: (0,0) to (1,0) gives 90, and (0,0) to (0,1)
            // gives 0. Equal points are not special-cased here.
            return Math.Atan2(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y) / Math.PI * 180;
        }

        /// <summary>
        /// 交换
        /// </summary>
        public void Swap()
        {
            // Only the references are exchanged, with no new Vertex created, and each end keeps
            // its own Z.
            Vertex tmp = StartPoint;
            StartPoint = EndPoint;
            EndPoint = tmp;
        }

        /// <summary>
        /// 转换2D
        /// </summary>
        /// <returns></returns>
        public Line To2D()
        {
            return new Line(StartPoint.To2D(), EndPoint.To2D());
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public Line Clone()
        {
            // Goes through the Line(Vertex, Vertex) constructor, which creates new Vertex objects
            // for the copy's ends.
            return new Line(StartPoint, EndPoint);
        }

    }
}
