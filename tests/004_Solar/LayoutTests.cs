/*
 * Tests the ground and rooftop layout builders, rebuild, the module block update and layout
 * recovery against real drawing databases. Each test prepares a drawing through the Layouts and
 * Drawing helpers or by adding terrain or roof geometry, runs a builder or a scripted command,
 * then opens a fresh transaction to read back what was written. Ground checks compare rack
 * outlines with the boundary polygon and count pile block references. Rooftop checks compare
 * module extents and elevations with the roof. Tests that change the current units or the
 * catalogue folder set that shared static state before they build anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using NetTopologySuite.Geometries;
using Solar.Core;
using SolarLayout.Builder;
using Solar.Standalone;
using SolarRooftop.Builders;
using Xunit;

namespace Tests.Solar004
{
    public class LayoutTests
    {
        [Fact]
        public void GroundBuildFillsEachBoundaryAlongItsCompass()
        {
            // Layouts.Ground yields two boundaries whose compasses differ, one at 0° and one at
            // 30°, and the loop below checks each against its own angle.
            var doc = Layouts.Ground(out var straight, out var turned);
            var db = doc.Database;
            using var tr = db.TransactionManager.StartTransaction();
            // Racks are read once for the whole drawing and then split per boundary by their owner
            // id.
            var racks = RackInstance.GetFromDrawing(db, tr, true);
            foreach (var (id, angle) in new[] { (straight, 0.0), (turned, 30.0) })
            {
                var boundary = LayoutBoundary.CreateFromEntity(id, tr);
                var inside = racks.Where(r => r.SolarBoundaryOwnerId == boundary.Id).ToList();
                Assert.Equal(6, inside.Count);
                // The order of the boundary's recorded rack ids must match the order in which the
                // racks are read from the drawing, not just the same set.
                Assert.Equal(inside.Select(r => r.InstanceId), boundary.RackInstanceIds);
                // NetTopologySuite's Contains is false for a point lying exactly on the boundary,
                // so the polygon grows by 1e-6 to let rack corners that touch an edge count as
                // inside.
                var area = boundary.GetPolygon(tr).Buffer(1e-6);
                Assert.All(inside, r => Assert.All(Layouts.Outline(r, tr), p => Assert.True(area.Contains(new Point(p.X, p.Y)))));
                // Block rotation is stored in radians; multiplying by 180/π gives degrees, so the
                // turned boundary's racks must read 30.000000 to six places.
                Assert.All(inside, r => Assert.Equal(angle, ((BlockReference)tr.GetObject(r.ObjectId, OpenMode.ForRead)).Rotation * 180 / Math.PI, 6));
                Assert.All(inside, r => Assert.Equal(("Table", 20, 2000.0), (r.Rack.Name, r.Modules.Count, r.Rack.Module.Length)));
            }

            // Each rack stands on its 4 piles.
            Assert.Equal(48, EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarPile, db, tr).Count);
        }

        /// <summary>
        /// Racks are built on terrain that slopes both ways, and every outline corner must still
        /// lie inside the boundary.
        /// </summary>
        [Fact]
        public void RacksOnGroundSlopingTwoWaysStayInsideTheirBoundary()
        {
            // Terrain rising along and across the rows of a boundary turned 45° with its compass.
            VSUnitsconverter.CurrentUnits = DrawingUnitsManager.Instance;
            // The terrain face must be committed before the builder runs, because the builder
            // reads the drawing through its own transactions.
            var doc = Drawing.Open();
            var db = doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // Elevation rises 0.08 per unit of x and 0.03 per unit of y, so the face runs from
                // 100 − 960 − 60 = −920 at (−12000, −2000) to 100 + 2080 + 1020 = 3200 at (26000,
                // 34000).
                Point3d Ground(double x, double y) => new Point3d(x, y, 100 + 0.08 * x + 0.03 * y);
                var face = new Face(Ground(-12000, -2000), Ground(26000, -2000), Ground(26000, 34000), Ground(-12000, 34000), true, true, true, true);
                face.LayerId = LayersInformation.Instance.Terrain.Create(db, tr);
                face.AddToDatabase(db, tr);
                tr.Commit();
            }

            // The boundary is drawn turned 45°, and the compass linked next carries the same 45°,
            // so the rows run along the boundary's own sides.
            var boundaryId = Layouts.Boundary(doc, new Point3d(), 32000, 13000, 45);
            Layouts.LinkCompass(doc, boundaryId, 45);
            var rack = Layouts.Rack();
            rack.Module.Width = 1100;
            rack.Module.Length = 2300;
            (rack.ModuleOrient, rack.ModuleHorizontalCount, rack.ModuleVerticalCount) = (ModuleOrientation.Landscape, 6, 3);
            // Build returns the racks it placed, and the assertions below only check these
            // returned racks.
            var racks = new LayoutBuilder(doc).Build(rack, new[] { boundaryId });

            using var reading = db.TransactionManager.StartTransaction();
            var area = LayoutBoundary.CreateFromEntity(boundaryId, reading).GetPolygon(reading).Buffer(1e-6);
            Assert.NotEmpty(racks);
            Assert.All(racks, r => Assert.All(Layouts.Outline(r, reading), p => Assert.True(area.Contains(new Point(p.X, p.Y)))));
        }

        /// <summary>
        /// Rebuild must delete the racks and piles of every built boundary and make new ones,
        /// leaving the same totals.
        /// </summary>
        [Fact]
        public void RebuildReplacesTheRacksOfBuiltBoundaries()
        {
            var doc = Layouts.Ground(out _, out _);
            var db = doc.Database;
            // Each call opens and disposes its own transaction, so the second call sees what
            // Rebuild has committed.
            string[] Ids()
            {
                using var tr = db.TransactionManager.StartTransaction();
                return RackInstance.GetFromDrawing(db, tr, false).Select(r => r.InstanceId).ToArray();
            }

            var before = Ids();
            new LayoutBuilder(doc).Rebuild();
            var after = Ids();
            Assert.Equal(12, after.Length);
            // No instance id survives, so Rebuild made new rack instances and did not keep or
            // reuse the old ones.
            Assert.Empty(after.Intersect(before));
            using var reading = db.TransactionManager.StartTransaction();
            // 12 racks at 4 piles each give 48; a rebuild that left the old piles behind would
            // count 96.
            Assert.Equal(48, EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarPile, db, reading).Count);
        }
    
        [Theory]
        [InlineData(false, 70)]
        [InlineData(true, 80)]
        public void RooftopBuildPutsModulesOnTheRoof(bool eastWest, int count)
        {
            // Layouts.Roof builds the rooftop layout; with eastWest set it gives 80 modules
            // instead of 70, matching the InlineData counts.
            var doc = Layouts.Roof(eastWest, out var boundaryId);
            var db = doc.Database;
            using var tr = db.TransactionManager.StartTransaction();
            var boundary = LayoutBoundary.CreateFromEntity(boundaryId, tr);
            var modules = ModuleInstance.GetFromDrawing(db, tr, true);
            Assert.Equal(count, modules.Count);
            Assert.Equal(modules.Select(m => m.InstanceId), boundary.ModuleInstanceIds);
            var area = boundary.GetPolygon(tr);
            foreach (var module in modules)
            {
                var reference = (BlockReference)tr.GetObject(module.ObjectId, OpenMode.ForRead);
                var box = reference.GeometricExtents;
                // Only the module centre is tested against the boundary polygon, not its corners.
                Assert.True(area.Contains(new Point(module.GetCenter(tr).X, module.GetCenter(tr).Y)));
                // The lower edge rests on the roof, the upper one is lifted by the tilt.
                Assert.Equal(6000, box.MinPoint.Z, 6);
                // With a 10° tilt the upper edge rises 1000 · sin 10° ≈ 173.648, so the maximum Z
                // must be about 6173.648.
                Assert.Equal(6000 + 1000 * Math.Sin(10 * Math.PI / 180), box.MaxPoint.Z, 6);
                Assert.Equal(boundary.Id, module.SolarBoundaryOwnerId);
            }

            // Distinct, sorted SolutionType values: an east-west layout must hold both East and
            // West modules, a plain one only Undefined.
            var sides = modules.Select(m => AcadAttributesWorker.GetValue(m.ObjectId, ESolarAttrKeys.SolutionType, tr)).Distinct().OrderBy(s => s);
            Assert.Equal(eastWest ? new[] { "East", "West" } : new[] { "Undefined" }, sides);
        }
    
        [Fact]
        public void RooftopModulesFollowARoofFallingAlongTheirRows()
        {
            VSUnitsconverter.CurrentUnits = DrawingUnitsManager.Instance;
            var doc = Drawing.Open();
            var db = doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // 1000 high at x -10000, falling to -1000 at x 10000.
                var roof = new Solid3d();
                roof.CreateWedge(20000, 10000, 2000);
                roof.LayerId = LayersInformation.Instance.RoofSurface.Create(db, tr);
                roof.AddToDatabase(db, tr);
                tr.Commit();
            }

            // The 16000 × 8000 boundary spans x from −8000 to 8000, so every module lies on the
            // sloping face of the wedge.
            var boundary = Layouts.Boundary(doc, new Point3d(-8000, -4000, 0), 16000, 8000);
            new RooftopBuilder(doc).Build(Layouts.Module(), 10, 500, 0, new[] { boundary }, false);

            using var reading = db.TransactionManager.StartTransaction();
            var surface = new SurfaceManager(db);
            // Only the first module is checked; its block holds a single Face whose vertices are
            // in block coordinates.
            var module = (BlockReference)reading.GetObject(ModuleInstance.GetFromDrawing(db, reading, true)[0].ObjectId, OpenMode.ForRead);
            var block = (BlockTableRecord)reading.GetObject(module.BlockTableRecord, OpenMode.ForRead);
            var face = (Face)reading.GetObject(block.Cast<ObjectId>().Single(), OpenMode.ForRead);
            // Vertices 0 and 1 are moved into world space by the block transform, and each must
            // sit exactly on the roof surface elevation at its own x and y.
            foreach (var corner in new short[] { 0, 1 }.Select(i => face.GetVertexAt(i).TransformBy(module.BlockTransform)))
            {
                Assert.Equal(surface.GetElevation(corner.X, corner.Y), corner.Z, 6);
            }
        }
    
        [Fact]
        public void ModuleBlockUpdateRemakesBlocksFromTheCatalogue()
        {
            // A new random folder under the temp path gives the catalogue storage no entries from
            // earlier runs.
            StorageContainer.Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var doc = Layouts.Roof(false, out _);
            string moduleId;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var first = (BlockReference)tr.GetObject(ModuleInstance.GetFromDrawing(doc.Database, tr, true)[0].ObjectId, OpenMode.ForRead);
                // The module id is read from the block definition, and the catalogue entry below
                // reuses it so that the update command matches it to the placed modules.
                moduleId = AcadAttributesWorker.GetValue(first.BlockTableRecord, AttributeNames.SolarModuleId, tr);
            }

            var storage = StorageContainer.Load();
            var wider = Layouts.Module();
            wider.DatabaseId = moduleId;
            wider.Width = 1200;
            storage.Modules.Add(wider);
            storage.Save();

            // The command script ends with a newline to submit it; its output goes to a throwaway
            // writer.
            var db = Layouts.Run(doc, "Prirador_Moduleblockupdate\n", new StringWriter());
            using var reading = db.TransactionManager.StartTransaction();
            var module = (BlockReference)reading.GetObject(ModuleInstance.GetFromDrawing(db, reading, true)[0].ObjectId, OpenMode.ForRead);
            var face = (Face)reading.GetObject(((BlockTableRecord)reading.GetObject(module.BlockTableRecord, OpenMode.ForRead)).Cast<ObjectId>().Single(), OpenMode.ForRead);
            // Vertices 1 and 2 span the module's width along Y, so a remade block gives a
            // difference of 1200, the catalogue's new width.
            Assert.Equal(1200, face.GetVertexAt(2).Y - face.GetVertexAt(1).Y, 6);
        }

        [Fact]
        public void RecoveryRestoresTheRecordOfABoundaryUntilCancel()
        {
            var doc = Layouts.Ground(out _, out var turned);
            // A small boundary far below the layout, at y −50000, holds no racks, so its recovery
            // has nothing to restore.
            var empty = Layouts.Boundary(doc, new Point3d(0, -50000, 0), 1000, 1000);
            List<string> racks;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // The empty polyline is registered as a layout boundary so the recovery command
                // can accept its handle.
                LayoutBoundary.FromPolyline(empty, tr);
                var boundary = LayoutBoundary.CreateFromEntity(turned, tr);
                racks = boundary.RackInstanceIds;
                // The turned boundary's record is wiped to empty rack and module lists while its
                // racks stay in the drawing, and this is what recovery must rebuild.
                boundary.SetLayout(new string[0], new string[0], tr);
                tr.Commit();
            }

            var output = new StringWriter();
            // The empty boundary's handle is answered first and must report a failed recovery; the
            // turned boundary's handle follows and must be saved.
            var db = Layouts.Run(doc, $"Prirador_RecoverLayoutBoundary\n{Layouts.Handle(doc, empty)}\n{Layouts.Handle(doc, turned)}\n", output);
            using var reading = db.TransactionManager.StartTransaction();
            // The restored list must equal the rack ids recorded before they were wiped, in the
            // same order.
            Assert.Equal(racks, LayoutBoundary.CreateFromEntity(turned, reading).RackInstanceIds);
            Assert.Contains("LAYOUT RECOVERY FAILED", output.ToString());
            Assert.Contains("Saved", output.ToString());
        }
    }
}
