/*
 * Holds test routines that work on the 3D polylines of the active drawing, plus a keyword prompt
 * whose every choice raises an exception. TestRotate aligns each polyline into the XY plane and
 * fits an axis-aligned rectangle between y = 0 and the polyline's edge from corner 2 to corner 3.
 * It adds the aligned copy, the rectangle and the rectangle moved back to the original plane.
 * TestClosestPoints draws the shortest connection between two single-segment polylines. All
 * drawing changes are made inside one transaction per call.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using NetTopologySuite.Geometries;

using Solar.Core;
using Solar.Standalone.Geometry;

using static System.Math;

using Exception = System.Exception;

namespace SolarRooftop.Commands
{
    public class CommandTestRotate
    {
        public void TestRotate()
        {
            try
            {
                var db = AcadUtility.ActiveDocument.Database;
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    // Every 3D polyline in the drawing is processed, each one independently.
                    var ps = db.GetEntities<Polyline3d>(tr);
                    foreach (var p in ps)
                    {
                        var m = p.GetMatrixToAlignIntoXY();
                        var cloned = (Polyline3d)p.Clone();
                        cloned.TransformBy(m);

                        // The aligned copy is added to the drawing so the intermediate step can be
                        // seen.
                        db.AddToDatabase(cloned, tr);

                        // Repeated vertices are dropped. Indexing further down reaches
                        // coordinates[3], so a polyline with fewer than four distinct vertices
                        // throws, and the catch logs it, ending the whole loop without a commit.
                        var coordinates = cloned.GetPoints().Select(a => a.ToNetTopo()).Distinct().ToList();
                        // Determine orientation
                        var ls = new LinearRing(coordinates.Concat(new List<CoordinateZ> { coordinates[0] }).ToArray());
                        var isCcw = ls.IsCCW;
                        // The bounds come from different corner pairs depending on winding. For
                        // the counterclockwise ring (0,0),(10,0),(10,5),(0,5), corners 0 and 3
                        // give xMax = 0 and corners 1 and 2 give xMin = 10. Edge 2–3 lies at y =
                        // 5, so yMin becomes 5, and the rectangle built below is that same ring.
                        var xMax = isCcw ? Max(coordinates[0].X, coordinates[3].X) : Max(coordinates[1].X, coordinates[2].X);
                        var xMin = isCcw ? Min(coordinates[1].X, coordinates[2].X) : Min(coordinates[0].X, coordinates[3].X);

                        var l = new LineSegment(coordinates[2], coordinates[3]);
                        var yMax = coordinates.Max(a => a.Y);

                        // The vertical lines at xMax and xMin are cut against the edge from corner
                        // 2 to corner 3; the lower hit sets the top of the rectangle so it stays
                        // inside that edge. A polyline whose edge a line misses gets no rectangle.
                        var closestMax = l.Intersection(new LineSegment(xMax, 0, xMax, yMax));
                        var closestMin = l.Intersection(new LineSegment(xMin, 0, xMin, yMax));
                        if (closestMax == null || closestMin == null)
                        {
                            continue;
                        }

                        // Taking the lower of the two hits keeps both top corners at or below the
                        // cut edge.
                        var yMin = Min(closestMax.Y, closestMin.Y);

                        List<Coordinate> newPl;
                        // Each branch lists the rectangle in the same winding as the input,
                        // starting at the x bound taken from corners 0 and 3.
                        if (isCcw)
                        {
                            newPl = new List<Coordinate>
                            {
                                new Coordinate(xMax, 0),
                                new Coordinate(xMin, 0),
                                new Coordinate(xMin, yMin),
                                new Coordinate(xMax, yMin),
                            };
                        }
                        else
                        {
                            newPl = new List<Coordinate>
                            {
                                new Coordinate(xMin, 0),
                                new Coordinate(xMax, 0),
                                new Coordinate(xMax, yMin),
                                new Coordinate(xMin, yMin),
                            };
                        }

                        var pl = new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(newPl.Select(a => a.ToPoint3d()).ToArray()), true);
                        db.AddToDatabase(pl, tr);
                        var cloned2 = (Polyline3d)pl.Clone();
                        // Applying the inverse of the aligning matrix returns the rectangle to the
                        // plane of the source polyline.
                        cloned2.TransformBy(m.Inverse());
                        db.AddToDatabase(cloned2, tr);
                    }

                    // The aligned copy, the flat rectangle and the restored rectangle of every
                    // polyline are committed together.
                    tr.Commit();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        public void TestClosestPoints()
        {
            var db = AcadUtility.ActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var ps = db.GetEntities<Polyline3d>(tr);
                // This needs at least two polylines, each reducing to exactly one segment;
                // otherwise indexing or Single throws, and the method has no catch.
                var l1 = ps[0].ToNetTopo().ToLineSegments().Single();
                var l2 = ps[1].ToNetTopo().ToLineSegments().Single();

                var dist = NearestPointComputer.GetNearestPointsOnLineSegments(l1, l2);

                // The open two-vertex polyline joins the nearest point on the first segment to the
                // nearest point on the second.
                db.AddToDatabase(new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(new[] { dist.ClosestOnLs0.ToPoint3d(), dist.ClosestOnLs1.ToPoint3d() }), false), tr);
                tr.Commit();
            }
        }

        public void TestWindow()
        {
            try
            {
                if (AcadUtility.ActiveDocument == null) { return; }

                var document = AcadUtility.ActiveDocument;
                var database = document.Database;

                var units = DrawingUnitsManager.CurrentUnits;

                // The prompt text lists only two of the five keywords.
                var options = new PromptKeywordOptions("\n[ Plôt / Select ]");
                options.Keywords.Add("Plôt");
                options.Keywords.Add("Select");
                // A keyword holds no spaces, so these two show their spaced names only.
                options.Keywords.Add("InverterReport", "InverterReport", "Inverter Report");
                options.Keywords.Add("LayerAssigner", "LayerAssigner", "Layer Assigner");
                options.Keywords.Add("Di");
                options.Keywords.Default = "Plôt";
                options.AllowNone = false;

                // Cancelling or any non-OK status ends the command without raising an exception.
                var keywordResult = document.Editor.GetKeywords(options);
                if (keywordResult.Status != PromptStatus.OK) { return; }

                if (keywordResult.StringResult.Equals("Plôt", System.StringComparison.OrdinalIgnoreCase))
                {
                    // Parsing "0" and dividing by it raises a DivideByZeroException; every other
                    // keyword throws a plain Exception, and all of them end in the catch below.
                    _ = 2 / int.Parse("0");
                }

                if (keywordResult.StringResult.Equals("Select", System.StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception();
                }

                if (keywordResult.StringResult.Equals("InverterReport", System.StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception();
                }

                if (keywordResult.StringResult.Equals("LayerAssigner", System.StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception();
                }

                if (keywordResult.StringResult.Equals("Di", System.StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }
    }
}
