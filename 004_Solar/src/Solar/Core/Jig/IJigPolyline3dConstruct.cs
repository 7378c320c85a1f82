/*
 * Contract for a 3D polyline jig: it supplies keywords, accepts a chosen keyword, and returns an
 * updated point list for each new point.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Solar.Core.Jig
{
    public interface IJigPolyline3dConstruct
    {
        List<string> GetKeywords();
        void InputKeyword(string newKeyword);
        List<Point3d> InputNewPoint(Point3d newPoint, List<Point3d> points);
    }
}
