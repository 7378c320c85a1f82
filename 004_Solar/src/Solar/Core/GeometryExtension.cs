using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Geo.Geometry;
using NetTopologySuite.Geometries;
using Polygon = NetTopologySuite.Geometries.Polygon;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace Solar.Core
{
    /// <summary>
    /// Conversions between the CAD points and polylines and the geometry libraries' types. A
    /// coordinate without Z comes to the CAD side at height 0.
    /// </summary>
    public static class GeometryExtension
    {
        public static Coordinate ToNetTopo(this Point3d point)
        {
            return new CoordinateZ(point.X, point.Y, point.Z);
        }

        public static Point3d ToPoint3d(this Coordinate coordinate)
        {
            return new Point3d(coordinate.X, coordinate.Y, double.IsNaN(coordinate.Z) ? 0 : coordinate.Z);
        }

        public static Vertex ToGeoVertex(this Coordinate coordinate)
        {
            return new Vertex(coordinate.X, coordinate.Y, double.IsNaN(coordinate.Z) ? 0 : coordinate.Z);
        }

        public static Point3d ToPoint3d(this Vertex vertex)
        {
            return new Point3d(vertex.X, vertex.Y, vertex.Z);
        }

        public static Vector3d ToVector3d(this Point3d point)
        {
            return new Vector3d(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// The point turned by the degrees about the Z axis through the origin.
        /// </summary>
        public static Point3d RotateAtZ(this Point3d point, double angle)
        {
            return point.TransformBy(Matrix3d.Rotation(angle * Math.PI / 180, new Vector3d(0, 0, 1), new Point3d()));
        }

        /// <summary>
        /// A point the user gave, in the user's coordinate system, in world coordinates.
        /// </summary>
        public static Point3d ConvertToWCS(this Point3d point, Editor editor)
        {
            return point.TransformBy(editor.CurrentUserCoordinateSystem);
        }

        public static Point3d ConvertToUCS(this Point3d point, Editor editor)
        {
            return point.TransformBy(editor.CurrentUserCoordinateSystem.Inverse());
        }

        /// <summary>
        /// Replaces the vertices with the points, in the polyline's plane.
        /// </summary>
        public static void SetPoints(this AcadPolyline polyline, List<Point3d> points)
        {
            while (polyline.NumberOfVertices > 0)
            {
                polyline.RemoveVertexAt(0);
            }

            for (var i = 0; i < points.Count; i++)
            {
                polyline.AddVertexAt(i, new Point2d(points[i].X, points[i].Y), 0, 0, 0);
            }
        }

        /// <summary>
        /// The vertices as a line string, ending where it began when the polyline is closed.
        /// </summary>
        public static LineString ToNetTopo(this AcadPolyline polyline, bool withZ = false)
        {
            var points = Enumerable.Range(0, polyline.NumberOfVertices).Select(polyline.GetPoint3dAt).ToList();
            if (polyline.Closed && points.Count > 0)
            {
                points.Add(points[0]);
            }

            return new LineString(points.Select(p => ToCoordinate(p, withZ)).ToArray());
        }

        /// <summary>
        /// The area the polyline encloses, closed whether or not the polyline is.
        /// </summary>
        public static Polygon ToNetTopoPolygon(this AcadPolyline polyline, bool withZ)
        {
            return polyline.ToNetTopo(withZ).ToPolygon();
        }

        public static LineString ToNetTopo(this Polyline3d polyline, bool withZ = false)
        {
            var points = new List<Point3d>();
            for (var param = polyline.StartParam; param <= polyline.EndParam; param++)
            {
                points.Add(polyline.GetPointAtParameter(param));
            }

            return new LineString(points.Select(p => ToCoordinate(p, withZ)).ToArray());
        }

        /// <summary>
        /// The area the line string encloses, closed back to its first point when it is open.
        /// </summary>
        public static Polygon ToPolygon(this LineString line)
        {
            var coordinates = line.Coordinates.ToList();
            if (!coordinates[0].Equals2D(coordinates[coordinates.Count - 1]))
            {
                coordinates.Add(coordinates[0].Copy());
            }

            return new Polygon(new LinearRing(coordinates.ToArray()));
        }

        /// <summary>
        /// The solid's outline in plan: the hull of its corners seen from above.
        /// </summary>
        public static Polygon GetOutlinePolygon(this Solid3d solid)
        {
            var corners = SubDMesh.GetObjectMesh(solid, new MeshFaceterData()).VertexArray.Select(p => new Coordinate(p.X, p.Y)).ToArray();
            return (Polygon)new MultiPoint(corners.Select(c => new Point(c)).ToArray()).ConvexHull();
        }

        /// <summary>
        /// A closed polyline through the ring's points.
        /// </summary>
        public static AcadPolyline ToPolyline(this LineString ring)
        {
            var polyline = new AcadPolyline { Closed = true };
            polyline.SetPoints(ring.Coordinates.Take(ring.NumPoints - 1).Select(c => c.ToPoint3d()).ToList());
            return polyline;
        }

        private static Coordinate ToCoordinate(Point3d point, bool withZ)
        {
            return withZ ? point.ToNetTopo() : new Coordinate(point.X, point.Y);
        }
    }
}
