using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Geo.Geometry;
using Solar.Core;
using Solar.Standalone.Geometry;

namespace SolarRooftop.Builders
{
    /// <summary>
    /// Fills layout boundaries on the roof with modules, the work of the rooftop build windows.
    /// Rows of modules run along the direction of each boundary's compass and face south, or run
    /// across it in east-west pairs, each pair an east and a west facing module back to back. Each
    /// module stands on the roof surface, tilted by the given degrees, and belongs to the boundary.
    /// The module is read in drawing units, and so are the gaps.
    /// </summary>
    public class RooftopBuilder
    {
        private readonly Document _doc;

        public RooftopBuilder(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// The boundaries that hold modules.
        /// </summary>
        public List<ObjectId> GetBuiltBoundaries()
        {
            using (var tr = _doc.TransactionManager.StartTransaction())
            {
                return LayoutBoundary.GetBoundaries(_doc.Database, tr, false, true).Where(b => b.ModuleInstanceIds.Count > 0).Select(b => b.ObjectId).ToList();
            }
        }

        /// <summary>
        /// Fills each boundary anew; what it held before is taken away. Entities that are no
        /// closed polylines are passed over.
        /// </summary>
        public List<ModuleInstance> Build(Module module, double tilt, double rowGap, double moduleGap, IEnumerable<ObjectId> boundaryIds, bool eastWest)
        {
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                RegenerateModuleBlocks.GetOrCreateBlock(module, false, false, db, tr);
                RegenerateModuleBlocks.GetOrCreateBlock(module, false, true, db, tr);
                var placed = new List<ModuleInstance>();
                foreach (var id in boundaryIds)
                {
                    var boundary = LayoutBoundary.FromPolyline(id, tr);
                    if (boundary != null)
                    {
                        placed.AddRange(Fill(boundary, module, tilt, rowGap, moduleGap, eastWest, db, tr));
                    }
                }

                tr.Commit();
                return placed;
            }
        }

        /// <summary>
        /// The work is done in the frame of the rows, with the roof turned into it; each module is
        /// turned back into the drawing once it is placed.
        /// </summary>
        private static List<ModuleInstance> Fill(LayoutBoundary boundary, Module module, double tilt, double rowGap, double moduleGap, bool eastWest, Database db, Transaction tr)
        {
            foreach (var old in ModuleInstance.GetFromDrawing(db, tr, false).Where(m => boundary.ModuleInstanceIds.Contains(m.InstanceId)))
            {
                tr.GetObject(old.ObjectId, OpenMode.ForWrite).Erase();
            }

            var angle = Compass.GetAngleFromBoundary(db, tr, boundary) + (eastWest ? 90 : 0);
            var radians = angle * Math.PI / 180;
            var area = boundary.GetPolygonAlong(tr, angle);
            Vertex ToRows(Vertex v) => new Vertex(v.X * Math.Cos(radians) + v.Y * Math.Sin(radians), -v.X * Math.Sin(radians) + v.Y * Math.Cos(radians), v.Z);
            var surface = new SurfaceManager(SurfaceWorker.GetTrianglesFromSolids(db, tr, new[] { LayersInformation.Instance.RoofSurface.Name })
                .Select(t => new Triangle(ToRows(t.P1), ToRows(t.P2), ToRows(t.P3)))
                .ToList());
            var table = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            var container = new ContainerRow();

            // An east-west pair faces east at the front of its band and west at its back; in the
            // frame of the rows a tilt about X that lifts the back faces the front.
            var depth = module.Width * Math.Cos(tilt * Math.PI / 180);
            var faces = eastWest
                ? new[] { (Solution: SolutionType.East, Tilt: tilt, Middle: depth / 2), (Solution: SolutionType.West, Tilt: -tilt, Middle: depth * 1.5) }
                : new[] { (Solution: SolutionType.Undefined, Tilt: tilt, Middle: depth / 2) };
            var band = depth * faces.Length;
            var placed = new List<ModuleInstance>();
            var box = area.EnvelopeInternal;
            for (var y = box.MinY; y + band <= box.MaxY + 1e-9; y += band + rowGap)
            {
                foreach (var free in new Rectangulator().GetRectangles(area, y, y + band))
                {
                    for (var left = free.EnvelopeInternal.MinX; left + module.Length <= free.EnvelopeInternal.MaxX + 1e-9; left += module.Length + moduleGap)
                    {
                        foreach (var face in faces)
                        {
                            BuilderHelper.GetRotationAndPosition(surface, left, y + face.Middle, module, module.Width, false, out var position, out var rotation);
                            // The reference line the module's edges must clear follows the roof's
                            // rise across the row.
                            var item = BuilderHelper.CreateContainerItem(container, boundary.Id, table, module, position, rotation, face.Tilt, -rotation.X, face.Solution, false, false, true, db, tr, false);
                            ((Entity)tr.GetObject(item.Id, OpenMode.ForWrite)).RotateAtZ(angle, new Point3d());
                            AcadAttributesWorker.AddValue(item.Id, new AcadAttribute(AttributeNames.SolarBoundaryOwnerId, boundary.Id), tr);
                            placed.Add(ModuleInstance.CreateFromEntity(item.Id, tr));
                        }
                    }
                }
            }

            boundary.SetLayout(boundary.RackInstanceIds, placed.Select(m => m.InstanceId), tr);
            return placed;
        }
    }
}
