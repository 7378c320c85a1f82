using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using SolarLayout.Builder.LayoutRows;
using SolarLayout.Builder.PilesBuilders;
using SolarLayout.Builder.PitchBuilders;

namespace SolarLayout.Builder
{
    /// <summary>
    /// Fills layout boundaries with ground racks, the work of the layout build window. Rows of
    /// racks run along the direction of each boundary's compass, one after another from the
    /// boundary's front, RowPitch apart; only whole racks inside the boundary are placed. Each
    /// rack stands on the terrain with its piles, and belongs to the boundary.
    /// </summary>
    public class LayoutBuilder
    {
        private readonly Document _doc;

        public LayoutBuilder(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Fills each boundary with racks of the rack, read in drawing units; what a boundary held
        /// before is taken away. Entities that are no closed polylines are passed over.
        /// </summary>
        public List<RackInstance> Build(Rack rack, IEnumerable<ObjectId> boundaryIds)
        {
            if (rack.Module == null)
            {
                Logger.Error(ErrorMessages.NoModule(rack.Name));
                return new List<RackInstance>();
            }

            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var placed = new List<RackInstance>();
                foreach (var id in boundaryIds)
                {
                    var boundary = LayoutBoundary.FromPolyline(id, tr);
                    if (boundary != null)
                    {
                        placed.AddRange(Fill(boundary, rack, db, tr));
                    }
                }

                tr.Commit();
                return placed;
            }
        }

        /// <summary>
        /// Builds each boundary that holds racks again, with the rack its racks were built from.
        /// </summary>
        public List<RackInstance> Rebuild()
        {
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var placed = new List<RackInstance>();
                var racks = RackInstance.GetFromDrawing(db, tr, false);
                foreach (var boundary in LayoutBoundary.GetBoundaries(db, tr, false, true))
                {
                    var built = racks.FirstOrDefault(r => boundary.RackInstanceIds.Contains(r.InstanceId));
                    if (built != null)
                    {
                        placed.AddRange(Fill(boundary, built.Rack, db, tr));
                    }
                }

                tr.Commit();
                return placed;
            }
        }

        private static List<RackInstance> Fill(LayoutBoundary boundary, Rack rack, Database db, Transaction tr)
        {
            Clear(boundary, db, tr);
            var angle = Compass.GetAngleFromBoundary(db, tr, boundary);
            var radians = angle * Math.PI / 180;
            var area = boundary.GetPolygonAlong(tr, angle);
            var surface = new TerrainSurface(db, tr);
            var pitchBuilder = new PitchBuilder();
            var pilesBuilder = new PilesBuilder(db, tr);
            pilesBuilder.CreateBlocks(new List<Rack> { rack }, false);

            var placed = new List<RackInstance>();
            var depth = rack.DepthProjectionHorz * (rack.IsEastWest ? 2 : 1);
            var pitch = Math.Max(rack.RowPitch, depth);
            var box = area.EnvelopeInternal;
            for (var y = box.MinY; y + depth <= box.MaxY + 1e-9; y += pitch)
            {
                ILayoutRow row = new LayoutRow(rack, area, y);
                row.Build();
                foreach (var item in row.Items)
                {
                    var x = item.X * Math.Cos(radians) - item.Y * Math.Sin(radians);
                    var yInDrawing = item.X * Math.Sin(radians) + item.Y * Math.Cos(radians);
                    surface.GetRotationAndPosition(rack, x, yInDrawing, angle, out var position, out var rotation);
                    item.Position = position;
                    item.Rotation = rotation;
                }

                var tilt = pitchBuilder.GetPitch(row.Items, angle);
                foreach (var item in row.Items)
                {
                    // The ground's rise along the rack tips its far end up, which is a turn the
                    // other way about Y.
                    var transform = Matrix3d.Displacement(item.Position.ToPoint3d().ToVector3d())
                        * Matrix3d.Rotation(radians, new Vector3d(0, 0, 1), new Point3d())
                        * Matrix3d.Rotation(item.Rotation.X * Math.PI / 180, Vector3d.XAxis, new Point3d())
                        * Matrix3d.Rotation(-item.Rotation.Y * Math.PI / 180, Vector3d.YAxis, new Point3d());
                    // Tilted both ways, on ground that slopes along and across the row, the
                    // outline is skewed in plan; a rack whose corner then leaves the area is not
                    // placed.
                    var alongCompass = Matrix3d.Rotation(-radians, new Vector3d(0, 0, 1), new Point3d()) * transform;
                    if (new[] { -1, 1 }.SelectMany(sx => new[] { -1, 1 }, (sx, sy) => new Point3d(sx * rack.Length / 2, sy * depth / 2, 0).TransformBy(alongCompass))
                        .Any(c => area.Distance(new NetTopologySuite.Geometries.Point(c.X, c.Y)) > 1e-6))
                    {
                        continue;
                    }

                    var instance = RackInstance.Create(rack, tilt, transform, boundary.Id, db, tr);
                    pilesBuilder.Build(instance, item.Position, transform, boundary.Id, false);
                    placed.Add(instance);
                }
            }

            boundary.SetLayout(placed.Select(r => r.InstanceId), boundary.ModuleInstanceIds, tr);
            return placed;
        }

        /// <summary>
        /// Takes the boundary's racks and their piles out of the drawing.
        /// </summary>
        private static void Clear(LayoutBoundary boundary, Database db, Transaction tr)
        {
            foreach (var rack in RackInstance.GetFromDrawing(db, tr, false).Where(r => boundary.RackInstanceIds.Contains(r.InstanceId)))
            {
                rack.Erase(tr);
            }

            foreach (var pile in EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarPile, db, tr)
                .Where(p => boundary.RackInstanceIds.Contains(AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.RackInstanceOwnerId, tr))))
            {
                tr.GetObject(pile.ObjectId, OpenMode.ForWrite).Erase();
            }
        }
    }
}
