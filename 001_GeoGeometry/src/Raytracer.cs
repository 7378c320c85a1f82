/*
 * Finds where a ray from a point hits a fixed set of triangles. The constructor grows a bounding
 * box over all corners and caches each triangle's corners as coordinate arrays in three parallel
 * lists. IntersectPoint runs the Möller–Trumbore barycentric test on those arrays. It then
 * confirms a candidate with Triangle.GetIntersectionWithLimitedLine along a segment sized from the
 * box. The first triangle in list order that passes is returned, not the nearest one.
 */
using System;
using System.Collections.Generic;

namespace Geo.Geometry
{
    public class Raytracer
    {
        private BoundingBox _box;

        private List<Triangle> _triangles;

        /// <summary>
        /// _verts0/1/2[i] hold the coordinates of P1/P2/P3 of _triangles[i], and IntersectPoint
        /// relies on that index match. They are copied values, so later edits to the triangles'
        /// vertices do not reach them.
        /// </summary>
        private List<double[]> _verts0;

        private List<double[]> _verts1;

        private List<double[]> _verts2;

        public BoundingBox BBox => _box;

        public Raytracer(List<Triangle> triangles)
        {
            _triangles = triangles;
            _verts0 = new List<double[]>();
            _verts1 = new List<double[]>();
            _verts2 = new List<double[]>();
            foreach (var triangle in _triangles)
            {
                // With an empty list _box stays null, and IntersectPoint then throws when it reads
                // the box size.
                if (_box == null)
                {
                    _box = new BoundingBox(triangle.P1);
                }

                _box.Add(triangle.P1);
                _box.Add(triangle.P2);
                _box.Add(triangle.P3);
                var vert0 = new[]
                {
                    triangle.P1.X,
                    triangle.P1.Y,
                    triangle.P1.Z
                };
                _verts0.Add(vert0);
                var vert1 = new[]
                {
                    triangle.P2.X,
                    triangle.P2.Y,
                    triangle.P2.Z
                };
                _verts1.Add(vert1);
                var vert2 = new[]
                {
                    triangle.P3.X,
                    triangle.P3.Y,
                    triangle.P3.Z
                };
                _verts2.Add(vert2);
            }
        }

        public Vertex IntersectPoint(Vertex origin, Vertex dirVec)
        {
            var extent = Math.Max(_box.Width, _box.Height);
            extent = Math.Max(extent, _box.Depth);
            // For a unit dirVec the segment is twice the largest box side long. The box diagonal
            // is at most √3 times that side, so from any origin inside the box the segment reaches
            // past every triangle.
            var endPoint = origin + dirVec * extent * 2.0;
            var line = new Line(origin, endPoint);
            var orig = new[]
            {
                origin.X,
                origin.Y,
                origin.Z
            };
            var dir = new[]
            {
                dirVec.X,
                dirVec.Y,
                dirVec.Z
            };
            // Scratch arrays are reused for every triangle, and each is fully rewritten before it
            // is read.
            var edge1 = new double[3];
            var edge2 = new double[3];
            var tvec = new double[3];
            var pvec = new double[3];
            var qvec = new double[3];
            for (var i = 0; i < _triangles.Count; i++)
            {
                var vert0 = _verts0[i];
                var vert1 = _verts1[i];
                var vert2 = _verts2[i];
                // A determinant within 1e-6 of zero means the ray is nearly parallel to the
                // triangle, so the triangle is skipped.
                var epsilon = 0.000001;
                edge1[0] = vert1[0] - vert0[0];
                edge1[1] = vert1[1] - vert0[1];
                edge1[2] = vert1[2] - vert0[2];
                edge2[0] = vert2[0] - vert0[0];
                edge2[1] = vert2[1] - vert0[1];
                edge2[2] = vert2[2] - vert0[2];
                CROSS(pvec, dir, edge2);
                var det = edge1[0] * pvec[0] + edge1[1] * pvec[1] + edge1[2] * pvec[2];
                if (det > -epsilon && det < epsilon)
                {
                    continue;
                }

                var invDet = 1.0 / det;
                tvec[0] = orig[0] - vert0[0];
                tvec[1] = orig[1] - vert0[1];
                tvec[2] = orig[2] - vert0[2];
                // u and v are barycentric coordinates of the hit, and it lies inside only when u ≥
                // 0, v ≥ 0 and u + v ≤ 1.
                var u = (tvec[0] * pvec[0] + tvec[1] * pvec[1] + tvec[2] * pvec[2]) * invDet;
                if (u < 0.0 || u > 1.0)
                {
                    continue;
                }

                CROSS(qvec, tvec, edge1);
                var v = (dir[0] * qvec[0] + dir[1] * qvec[1] + dir[2] * qvec[2]) * invDet;
                if (v < 0.0 || u + v > 1.0)
                {
                    continue;
                }

                // The barycentric test does not check the ray parameter, so hits behind origin or
                // beyond endPoint also pass it. Only a point that the triangle's limited-line
                // check places between origin and endPoint is returned.
                _triangles[i].GetIntersectionWithLimitedLine(line, out var outIntersection);
                if (outIntersection != null)
                {
                    return outIntersection;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes v1 × v2 into dest. dest must be a separate array from v1 and v2, because dest[0]
        /// is written before v1[0] and v2[0] are read again.
        /// </summary>
        private void CROSS(double[] dest, double[] v1, double[] v2)
        {
            dest[0] = v1[1] * v2[2] - v1[2] * v2[1];
            dest[1] = v1[2] * v2[0] - v1[0] * v2[2];
            dest[2] = v1[0] * v2[1] - v1[1] * v2[0];
        }
    }
}
