using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Geo.Geometry;

namespace Solar.Core
{
    /// <summary>
    /// The surface that things are put on, such as a roof, made of the faces of solids that look
    /// up. Where no face lies above or below a point, the surface is at 0.
    /// </summary>
    public class SurfaceManager
    {
        private readonly List<Triangle> _triangles;

        public SurfaceManager(List<Triangle> triangles)
        {
            _triangles = triangles.Where(t => t.Normal.Z > 0).ToList();
        }

        /// <summary>
        /// The roof surface of the drawing: its solids on the roof surface layer.
        /// </summary>
        public SurfaceManager(Database db)
            : this(GetRoofTriangles(db))
        {
        }

        /// <summary>
        /// The height of the highest face over the point.
        /// </summary>
        public double GetElevation(double x, double y)
        {
            var heights = new List<double>();
            foreach (var triangle in _triangles)
            {
                if (triangle.GetIntersectionWithLine(new Vertex(x, y, 0), new Vertex(0, 0, 1), out var hit))
                {
                    heights.Add(hit.Z);
                }
            }

            return heights.Count == 0 ? 0 : heights.Max();
        }

        /// <summary>
        /// Degrees the surface rises from the first point to the second.
        /// </summary>
        public double GetSurfaceAngle(double x1, double y1, double x2, double y2)
        {
            var rise = GetElevation(x2, y2) - GetElevation(x1, y1);
            var run = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            return Math.Atan2(rise, run) * 180 / Math.PI;
        }

        private static List<Triangle> GetRoofTriangles(Database db)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                return SurfaceWorker.GetTrianglesFromSolids(db, tr, new[] { LayersInformation.Instance.RoofSurface.Name });
            }
        }
    }
}
