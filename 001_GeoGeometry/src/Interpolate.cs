/*
 * Turns a polyline of control points into a denser curve that passes through every control point,
 * with samples spaced about step apart along each span. Execute walks the spans in order and
 * samples each one with HermiteInterpolate, which needs one point before and one after the span.
 * Wrap supplies those neighbours for a closed ring, and Extend makes one up past each end of an
 * open line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geo.Geometry
{
    /// <summary>
    /// 插值
    /// </summary>
    public class Interpolate
    {
        /// <summary>
        /// 插值计算 
        /// </summary>
        /// <param name="sourcePoints">控制点</param>
        /// <param name="step">步长</param>
        /// <returns></returns>
        public static List<Vertex> Execute(List<Vertex> sourcePoints, double step)
        {
            List<Vertex> result = new List<Vertex>();
            if (sourcePoints == null || sourcePoints.Count < 2)
            {
                return result;
            }

            // Works on a copy, so removing the closing point below does not change the caller's
            // list.
            sourcePoints = new List<Vertex>(sourcePoints);
            int start = 1;
            // The line is treated as closed when its first and last points match through Equals2D
            // with 2 as the precision. A ring is then walked from index 0, so its first span runs
            // from the last unique point back to the first.
            bool isClosed = sourcePoints[0].Equals2D(sourcePoints.Last(), 2);
            if (isClosed)
            {
                // 如果是闭合，把结束点去掉，循环使用
                sourcePoints.RemoveAt(sourcePoints.Count - 1);
                start = 0;
            }
            int count = sourcePoints.Count;



            for (int currentIndex = start; currentIndex < sourcePoints.Count; currentIndex++)
            {
                // Each pass handles the span from point currentIndex-1 to point currentIndex; an
                // open line starts at 1, so index -1 never occurs there.
                Vertex spanStart = sourcePoints[Wrap(currentIndex - 1, count)];
                Vertex spanEnd = sourcePoints[Wrap(currentIndex, count)];
                Vertex before;
                Vertex after;

                if (isClosed)
                {
                    // 闭合，循环使用找断点
                    before = sourcePoints[Wrap(currentIndex - 2, count)];
                    after = sourcePoints[Wrap(currentIndex + 1, count)];
                }
                else
                {
                    // 首尾端点不参与插值操作，只是用于约束曲率
                    before = Extend(sourcePoints, currentIndex - 2);
                    after = Extend(sourcePoints, currentIndex + 1);
                }



                // 每两个控制点之间分成一小截，使得每段小线段等于step
                int size = Convert.ToInt32((spanEnd - spanStart).Length / step);
                double interpolationPace = 1.0 / size;
                double mu = 0.0;

                // spanStart is added and then sampled again at mu = 0, so each span's start point
                // appears twice in the result.
                result.Add(spanStart);
                while (mu < 1)
                {
                    result.Add(HermiteInterpolate(before, spanStart, spanEnd, after, mu, 0.1, 0));
                    mu += interpolationPace;
                }
            }
            // The last control point ends the result; for a ring this is the last unique point,
            // where the final span ends.
            result.Add(sourcePoints.Last());
            return result;
        }

        /// <summary>
        /// Cubic Hermite curve between y1 and y2: mu 0 returns y1 and mu 1 returns y2. With bias 0,
        /// the tangent at y1 is (1 - tension)/2 times (y2 - y0), so the fixed tension of 0.1 gives
        /// 0.45 times that chord.
        /// </summary>
        private static Vertex HermiteInterpolate(Vertex y0, Vertex y1, Vertex y2, Vertex y3, double mu, double tension, double bias)
        {
            double mu2 = mu * mu;
            double mu3 = mu2 * mu;
            Vertex m0, m1;
            m0 = (y1 - y0) * (1 + bias) * (1 - tension) / 2;
            m0 += (y2 - y1) * (1 - bias) * (1 - tension) / 2;
            m1 = (y2 - y1) * (1 + bias) * (1 - tension) / 2;
            m1 += (y3 - y2) * (1 - bias) * (1 - tension) / 2;

            var a0 = 2 * mu3 - 3 * mu2 + 1;
            var a1 = mu3 - 2 * mu2 + mu;
            var a2 = mu3 - mu2;
            var a3 = -2 * mu3 + 3 * mu2;

            return a0 * y1 + a1 * m0 + a2 * m1 + a3 * y2;
        }

        /// <summary>
        /// Folds an index back into range by one length only, which covers the range from -2 to
        /// count that Execute asks for.
        /// </summary>
        private static int Wrap(int idx, int size)
        {
            if (idx < 0)
            {
                return size + idx;
            }
            if (idx >= size)
            {
                return idx - size;
            }
            return idx;
        }


        /// <summary>
        /// For an open line, a missing neighbour is made by stepping outward from the end point
        /// along the end segment's direction, as returned by GetUnitVector, so the curve's tangent
        /// at each open end follows that segment.
        /// </summary>
        static Vertex Extend(List<Vertex> sourcePoints, int index)
        {
            // 如果断点不在范围内，就计算下一个断点，用于约束首尾处的曲线弧度
            int count = sourcePoints.Count;

            if (index < 0)
            {
                var direction = (sourcePoints[0] - sourcePoints[1]).GetUnitVector();
                return sourcePoints[0] + direction;
            }
            if (index >= count)
            {
                var direction = (sourcePoints[count - 1] - sourcePoints[count - 2]).GetUnitVector();
                return sourcePoints[count - 1] + direction;
            }
            return sourcePoints[index];
        }

    }
}
