/*
 * Tests for commands that edit a built layout: numbering modules and racks, omitting and restoring
 * modules, replacing a rack or a grid of modules with a copy of a master, and writing rack labels.
 * Each test builds a layout through the Layouts helpers, runs a command script or a worker, then
 * reads racks, modules and texts back in a new transaction. SaveAs writes a copy to a temp file so
 * that a later script can open it as its own document.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using SolarLayout.Numbering.Workers;
using SolarRooftop;
using Xunit;

namespace Tests.Solar004
{
    public class LayoutEditingTests
    {
        [Fact]
        public void NumberModulesCountsEachBoundaryInRowsAlongItsCompass()
        {
            // Two boundaries, one with a straight compass and one turned 30 degrees, hold 20
            // modules each, which gives the 40 number texts.
            var doc = Layouts.Roofs(out var straight, out var turned);
            var db = Layouts.Run(doc, "Prirador_NumberModules\n");

            using var tr = db.TransactionManager.StartTransaction();
            var texts = db.GetEntities<MText>(tr);
            Assert.Equal(40, texts.Count);
            // No inline height code appears in the contents; the height of 400 is set on the text
            // itself.
            Assert.All(texts, t => Assert.DoesNotContain("\\H", t.Contents));
            Assert.All(texts, t => Assert.Equal(400, t.TextHeight));
            foreach (var (id, angle) in new[] { (straight, 0.0), (turned, 30.0) })
            {
                var boundary = LayoutBoundary.CreateFromEntity(id, tr);
                // Each boundary's modules are ordered on their own, through Layouts.Along with
                // that boundary's angle; rounding Y groups a row's modules despite small float
                // differences.
                var centers = ModuleInstance.GetFromDrawing(db, tr, true).Where(m => m.SolarBoundaryOwnerId == boundary.Id).Select(m => m.GetCenter(tr)).ToList();
                // Rows from the back, each from the left: 1 at the back left, 20 at the front right.
                var ordered = centers.OrderByDescending(c => System.Math.Round(Layouts.Along(c, angle).Y)).ThenBy(c => Layouts.Along(c, angle).X).ToList();
                for (var i = 0; i < ordered.Count; i++)
                {
                    // Each number sits exactly at its module's centre, and its contents end with
                    // \S, the running number and a semicolon.
                    var text = Assert.Single(texts, t => t.Location == ordered[i]);
                    Assert.EndsWith("\\S" + (i + 1) + ";", text.Contents);
                }
            }
        }

        [Fact]
        public void OmittedModulesLeaveTheRackUntilReset()
        {
            var doc = Layouts.Ground(out _, out _);
            RackInstance rack;
            List<ObjectId> modules;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // The first rack of the ground layout, whose block holds the module inserts,
                // picked out as its nested block references.
                rack = RackInstance.GetFromDrawing(doc.Database, tr, true)[0];
                var block = (BlockTableRecord)tr.GetObject(((BlockReference)tr.GetObject(rack.ObjectId, OpenMode.ForRead)).BlockTableRecord, OpenMode.ForRead);
                modules = block.Cast<ObjectId>().Where(m => tr.GetObject(m, OpenMode.ForRead) is BlockReference).ToList();
            }

            // Modules 0 and 5 of the block are picked, then an empty line ends the selection.
            var db = Layouts.Run(doc, $"Prirador_OmitModules\n{Layouts.Handle(doc, modules[0])}\n{Layouts.Handle(doc, modules[5])}\n\n");
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var omitted = RackInstance.CreateFromEntity(rack.ObjectId, tr);
                // The two picks are expected to map to row 0, columns 0 and 5.
                Assert.Equal(new[] { (0, 0), (0, 5) }, omitted.OmittedModules.Select(m => (m.Row, m.Column)));
                // Omitted modules leave both the rack record and the block: 20 less 2 leaves 18.
                Assert.Equal(18, omitted.Modules.Count);
                var block = (BlockTableRecord)tr.GetObject(((BlockReference)tr.GetObject(rack.ObjectId, OpenMode.ForRead)).BlockTableRecord, OpenMode.ForRead);
                Assert.Equal(18, block.Cast<ObjectId>().Count(m => tr.GetObject(m, OpenMode.ForRead) is BlockReference));
            }

            // The drawing with the omissions is saved and reopened as a new document, so the reset
            // runs on that state.
            var reset = Drawing.Open(file: SaveAs(db));
            db = Layouts.Run(reset, $"Prirador_ResetOmitModules\n{Layouts.Handle(reset, rack.ObjectId)}\n\n");
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // Reset clears the omitted list and puts all 20 modules back.
                Assert.Empty(RackInstance.CreateFromEntity(rack.ObjectId, tr).OmittedModules);
                Assert.Equal(20, RackInstance.CreateFromEntity(rack.ObjectId, tr).Modules.Count);
            }
        }

        [Fact]
        public void ReplacedRackStandsInThePlaceOfTheOldOneUnlessCancelled()
        {
            var doc = Layouts.Ground(out var straight, out var turned);
            RackInstance master, target;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var built = RackInstance.GetFromDrawing(doc.Database, tr, true);
                // The last built rack is the master to copy, and the first is the one to be
                // replaced.
                master = built.Last();
                target = built.First();
            }

            string Ids(Database d)
            {
                using var tr = d.TransactionManager.StartTransaction();
                // The sorted and joined instance ids let two drawings be compared by which racks
                // they hold.
                return string.Join(",", RackInstance.GetFromDrawing(d, tr, false).Select(r => r.InstanceId).OrderBy(i => i));
            }

            // Only the master is picked before the script ends, so the command is cancelled and
            // the racks must be unchanged.
            var cancelled = Layouts.Run(doc, $"Prirador_ReplaceInstance\n{Layouts.Handle(doc, master.ObjectId)}\n");
            Assert.Equal(Ids(doc.Database), Ids(cancelled));

            var db = Layouts.Run(doc, $"Prirador_ReplaceInstance\n{Layouts.Handle(doc, master.ObjectId)}\n{Layouts.Handle(doc, target.ObjectId)}\n");
            using var reading = db.TransactionManager.StartTransaction();
            var racks = RackInstance.GetFromDrawing(db, reading, false);
            // The count stays at 12: the target goes and a copy takes its place.
            Assert.Equal(12, racks.Count);
            Assert.DoesNotContain(racks, r => r.InstanceId == target.InstanceId);
            Point3d place;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // The position is read from doc, which still holds the target as it was before the
                // script ran.
                place = ((BlockReference)tr.GetObject(target.ObjectId, OpenMode.ForRead)).Position;
            }

            var copy = Assert.Single(racks, r => ((BlockReference)reading.GetObject(r.ObjectId, OpenMode.ForRead)).Position == place);
            // The copy gets its own instance id, not the master's, and takes over the target's
            // boundary.
            Assert.NotEqual(master.InstanceId, copy.InstanceId);
            Assert.Equal(target.SolarBoundaryOwnerId, copy.SolarBoundaryOwnerId);
            Assert.Contains(copy.InstanceId, LayoutBoundary.CreateFromEntity(straight, reading).RackInstanceIds);
            // Piles are created for the copy: four carry its instance id as their owner.
            Assert.Equal(4, EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarPile, db, reading)
                .Count(p => AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.RackInstanceOwnerId, reading) == copy.InstanceId));
        }

        [Fact]
        public void GridReplacesTheModulesBetweenItsCorners()
        {
            var doc = Layouts.Roof(false, out var boundary);
            ModuleInstance master;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // The master is the last module instance of the roof layout.
                master = ModuleInstance.GetFromDrawing(doc.Database, tr, true).Last();
            }

            // The first two rows' first three modules: centres at x 1000, 3000, 5000.
            var db = Layouts.Run(doc, $"Prirador_ReplaceInstanceGrid\n{Layouts.Handle(doc, master.ObjectId)}\n0,0\n6000,2000\n");
            using var reading = db.TransactionManager.StartTransaction();
            var modules = ModuleInstance.GetFromDrawing(db, reading, true);
            // The six modules between the corners are replaced one for one, so the count stays at
            // 70.
            Assert.Equal(70, modules.Count);
            var record = LayoutBoundary.CreateFromEntity(boundary, reading).ModuleInstanceIds;
            // Ids in the boundary record that are not among the original, surviving ids are the
            // six new copies.
            Assert.Equal(6, record.Except(modules.Select(m => m.InstanceId).Intersect(ModuleIds(doc))).Count());
            // The record must list exactly the modules now in the drawing, with no ids left over
            // from the replaced ones.
            Assert.Equal(modules.Select(m => m.InstanceId).OrderBy(i => i), record.OrderBy(i => i));
        }

        /// <summary>
        /// Reads the module ids of the drawing the script started from, before any replacement.
        /// </summary>
        private static List<string> ModuleIds(Autodesk.AutoCAD.ApplicationServices.Document doc)
        {
            using var tr = doc.TransactionManager.StartTransaction();
            return ModuleInstance.GetFromDrawing(doc.Database, tr, true).Select(m => m.InstanceId).ToList();
        }

        [Fact]
        public void NumberingRunsOverTheChosenBoundariesAndRefusesMixedRacks()
        {
            var doc = Layouts.Ground(out var straight, out var turned);
            var picks = $"{Layouts.Handle(doc, straight)}\n{Layouts.Handle(doc, turned)}\n\n";
            // The saved copy is opened with the two picks and an empty line queued as input for
            // SelectBoundaries.
            doc = Drawing.Open(picks, file: SaveAs(doc.Database));
            var worker = new NumberingWorker(doc);
            // Numbering starts at 101, and Number is expected to return true.
            Assert.True(worker.Number(worker.SelectBoundaries(), 101));

            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var texts = EntitySelector.GetSolarEntitiesByType<DBText>(SolarEntityType.RackNumber, doc.Database, tr);
                // The twelve racks across both boundaries get 101 to 112, in the order the texts
                // are found.
                Assert.Equal(Enumerable.Range(101, 12).Select(n => n.ToString()), texts.Select(t => t.TextString));
                Assert.All(texts, t => Assert.Equal("Syrarel_Numbering", ((TextStyleTableRecord)tr.GetObject(t.TextStyleId, OpenMode.ForRead)).Name));
                // The first number is on the straight boundary's back row, on its left.
                var racks = RackInstance.GetFromDrawing(doc.Database, tr, true);
                var first = racks.Single(r => r.Number == "101");
                var center = ((Entity)tr.GetObject(first.ObjectId, OpenMode.ForRead)).GetCenter();
                // The number text is placed at its rack's centre.
                Assert.Equal(center, texts[0].Position);
                // Every other rack on that boundary is more than 1 unit lower, or on the same row
                // within 1 unit and not to its left, so 101 is the back-left rack.
                Assert.True(racks.Where(r => r.SolarBoundaryOwnerId == first.SolarBoundaryOwnerId).All(r => ((Entity)tr.GetObject(r.ObjectId, OpenMode.ForRead)).GetCenter() is var c && (c.Y < center.Y - 1 || (c.Y <= center.Y + 1 && c.X >= center.X))));
            }

            // Numbering again replaces the texts; an east-west rack among them is refused.
            Assert.True(new NumberingWorker(doc).Number(new[] { straight }, 1));
            // A new boundary whose rack is built east-west, to be mixed with the straight one.
            var eastWest = Layouts.Boundary(doc, new Point3d(0, 40000, 0), 30000, 20000);
            var rack = Layouts.Rack();
            rack.IsEastWest = true;
            new SolarLayout.Builder.LayoutBuilder(doc).Build(rack, new[] { eastWest });
            // Mixing it with the straight boundary makes Number return false.
            Assert.False(new NumberingWorker(doc).Number(new[] { straight, eastWest }, 1));
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // Still 12 texts: renumbering the straight boundary replaced its texts instead of
                // adding more, and the refused run added none.
                Assert.Equal(12, EntitySelector.GetSolarEntitiesByType<DBText>(SolarEntityType.RackNumber, doc.Database, tr).Count);
            }
        }

        [Fact]
        public void LabelsShowTheChosenValuesInTheirOrder()
        {
            var doc = Layouts.Ground(out _, out _);
            // Values are joined with / in the order given; no numbering has run here, and the
            // expected label has no third part.
            new LabelTagWorker(doc).Write(new[] { "Modules", "Name", "Number" }, "/");

            using var tr = doc.TransactionManager.StartTransaction();
            foreach (var rack in RackInstance.GetFromDrawing(doc.Database, tr, true))
            {
                // The label is kept on the rack record and is also the single DBText in the rack's
                // block.
                Assert.Equal("20/Table", rack.Label);
                var block = (BlockTableRecord)tr.GetObject(((BlockReference)tr.GetObject(rack.ObjectId, OpenMode.ForRead)).BlockTableRecord, OpenMode.ForRead);
                Assert.Equal("20/Table", block.Cast<ObjectId>().Select(i => tr.GetObject(i, OpenMode.ForRead)).OfType<DBText>().Single().TextString);
            }
        }

        private static string SaveAs(Database db)
        {
            // A fresh random temp name makes each copy a new file.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            db.SaveAs(file);
            return file;
        }
    }
}
