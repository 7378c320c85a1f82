using System.Collections.Generic;

namespace Geo.Geometry
{
    /// <summary>
    /// An edge of a triangulated surface. Triangles and neighbor lists start empty and are filled
    /// by the caller.
    /// </summary>
    public class SurfaceEdge
    {
        public Vertex Point1 { get; set; }

        public Vertex Point2 { get; set; }

        public List<Triangle> Triangles { get; set; }

        public List<Vertex> NeighboringPoints1 { get; set; }

        public List<Vertex> NeighboringPoints2 { get; set; }

        public Line Line => new Line(Point1, Point2);

        public SurfaceEdge(Vertex p1, Vertex p2)
        {
            Point1 = p1;
            Point2 = p2;
            Triangles = new List<Triangle>();
            NeighboringPoints1 = new List<Vertex>();
            NeighboringPoints2 = new List<Vertex>();
        }

        /// <summary>
        /// Matches either direction of the edge, comparing XY to 2 decimals and ignoring Z.
        /// </summary>
        public bool Compare2d(SurfaceEdge edge)
        {
            return (Point1.Equals2D(edge.Point1, 2) && Point2.Equals2D(edge.Point2, 2)) ||
                   (Point1.Equals2D(edge.Point2, 2) && Point2.Equals2D(edge.Point1, 2));
        }
    }
}
