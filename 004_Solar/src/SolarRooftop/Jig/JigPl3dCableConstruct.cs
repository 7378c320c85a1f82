using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.Jig;

namespace SolarRooftop.Jig
{
    /// <summary>
    /// The points of a roof cable tray path: each picked point goes onto the surface below or
    /// above it. It takes no keywords.
    /// </summary>
    public class JigPl3dCableConstruct : IJigPolyline3dConstruct
    {
        private readonly SurfaceManager _surface;
        private readonly Database _db;

        public JigPl3dCableConstruct(SurfaceManager surface, Database db)
        {
            _surface = surface;
            _db = db;
        }

        public List<string> GetKeywords()
        {
            return new List<string>();
        }

        public void InputKeyword(string newKeyword)
        {
        }

        public List<Point3d> InputNewPoint(Point3d newPoint, List<Point3d> points)
        {
            return new List<Point3d>(points) { new Point3d(newPoint.X, newPoint.Y, _surface.GetElevation(newPoint.X, newPoint.Y)) };
        }
    }
}
