/*
 * Describes an edge between two surface points, together with the triangles and the neighbouring
 * points collected for each end. Compare2d matches edges in either direction using 2D equality.
 */
using System.Collections.Generic;

namespace Geo.Geometry
{
    public class SurfaceEdge
    {
        public Vertex Point1 { get; set; }

        public Vertex Point2 { get; set; }

        public List<Triangle> Triangles { get; set; }

        public List<Vertex> NeighboringPoints1 { get; set; }

        public List<Vertex> NeighboringPoints2 { get; set; }

        /// <summary>
        /// Builds a new Line on every read.
        /// </summary>
        public Line Line => new Line(Point1, Point2);

        public SurfaceEdge(Vertex p1, Vertex p2)
        {
            Point1 = p1;
            Point2 = p2;
            Triangles = new List<Triangle>();
            NeighboringPoints1 = new List<Vertex>();
            NeighboringPoints2 = new List<Vertex>();
        }

        public SurfaceEdge(Vertex point1, Vertex point2, List<Triangle> triangles)
            : this(point1, point2)
        {
            // The given triangles are copied into the edge's own list, and null or empty input
            // leaves that list empty.
            if (triangles != null && triangles.Count > 0)
            {
                this.Triangles.AddRange(triangles);
            }
        }

        public bool Compare2d(SurfaceEdge b)
        {
            if ((this.Point1.Equals2D(b.Point1) && this.Point2.Equals2D(b.Point2)) ||
                (this.Point2.Equals2D(b.Point1) && this.Point1.Equals2D(b.Point2)))
            {
                return true;
            }

            return false;
        }
    }
}
