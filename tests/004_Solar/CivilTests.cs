/*
 * Tests for the civil commands, each running a typed script through the host session on a fresh
 * file and then reading the saved drawing. Run builds the session from the plugin assembly and
 * opens the file it wrote, and Civil keeps only entities tagged with a civil entity type, pairing
 * each with that type and its layer. The facts cover polyline commands with their widths and
 * closing, a fence drawn from a picked entity, block inserts, and a hatched road with keep-out
 * zones.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Host;
using Solar.Core;
using Solar.Core.Constants;
using Solar.Plugin;
using SolarRooftop;
using Xunit;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace Tests.Solar004
{
    public class CivilTests
    {
        /// <summary>
        /// Runs the script in the host on a new drawing and gives back the saved drawing.
        /// </summary>
        private static Database Run(string script, StringWriter output = null)
        {
            // A random name in the temp folder gives each run its own file, which the session
            // creates and saves.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // When no writer is passed, output goes to a StringWriter that nothing reads.
            new Session(typeof(PluginStart).Assembly, new StringReader(script), output ?? new StringWriter()).Run(file);
            return Database.Open(file);
        }

        private static List<(T Entity, string Type, string Layer)> Civil<T>(Database db, Transaction tr) where T : Entity
        {
            return db.GetEntities<T>(tr)
                .Select(e => (e, AcadAttributesWorker.GetValue(e.ObjectId, AttributeNames.CivilEntityType, tr), e.Layer))
                .Where(e => e.Item2 != null)
                .ToList();
        }

        [Fact]
        public void PolylineCommandsDrawOnTheirLayersWithTheirWidths()
        {
            // One point makes no loam removal, and the end of the input cancels the basin.
            var db = Run(string.Join("\n",
                "Prirador_CivilDrawFence", "0,0", "100,0", "100,50", "",
                "Prirador_CivilTreeExisting", "10,10", "20,10", "20,20", "10,10",
                "Prirador_CivilLoamRemoval", "5,5", "",
                "Prirador_CivilWetlandBasin", "0,0", "1,1"));

            using var tr = db.TransactionManager.StartTransaction();
            var drawn = Civil<AcadPolyline>(db, tr);
            // Only the fence and the tree remain, in the order they were drawn.
            Assert.Equal(new[] { "Fence", "TreeExisting" }, drawn.Select(d => d.Type));

            var fence = drawn[0];
            Assert.Equal(LayersInformation.Instance.CivilFence.Name, fence.Layer);
            Assert.Equal(50, fence.Entity.ConstantWidth);
            // The fence was ended with an empty line, so it stays open.
            Assert.False(fence.Entity.Closed);

            var tree = drawn[1];
            Assert.Equal(200, tree.Entity.ConstantWidth);
            // The tree's fourth point repeats the first, so it closes the polyline instead of
            // adding a vertex, leaving three.
            Assert.True(tree.Entity.Closed);
            Assert.Equal(3, tree.Entity.NumberOfVertices);
            Assert.Equal(CivilGroupNames.PriradorTrees, AcadAttributesWorker.GetValue(tree.Entity.ObjectId, AttributeNames.GroupName, tr));
        }

        [Fact]
        public void FenceFromEntityTakesPolylinesOnly()
        {
            // The first run only puts a bollard block into the drawing, to be picked later.
            var first = Run("Prirador_CivilBollards\n5,5\n");
            using (var tr = first.TransactionManager.StartTransaction())
            {
                var line = new AcadPolyline();
                line.SetPoints(new List<Point3d> { new Point3d(0, 0, 0), new Point3d(9, 0, 0) });
                line.AddToDatabase(first, tr);
                tr.Commit();
            }

            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Handles are kept when the drawing is saved, so those read from first below resolve
            // in the session that opens this file.
            first.SaveAs(file);
            string Handle<T>() where T : Entity
            {
                using var tr = first.TransactionManager.StartTransaction();
                return first.GetEntities<T>(tr).Single().Handle.ToString();
            }

            var output = new StringWriter();
            // The block is picked first and refused, then the polyline is accepted as the fence.
            new Session(typeof(PluginStart).Assembly, new StringReader($"Prirador_CivilDrawFenceFromEntity\n{Handle<BlockReference>()}\n{Handle<AcadPolyline>()}\n"), output).Run(file);

            Assert.Contains(AppConstants.MsgCivilDrawFenceFromEntityReject.Trim(), output.ToString());
            var db = Database.Open(file);
            using var reading = db.TransactionManager.StartTransaction();
            var fence = Assert.Single(Civil<AcadPolyline>(db, reading));
            // The fence made from an entity gets the same type, layer and width of 50 as a drawn
            // fence.
            Assert.Equal((CivilEntityType.Fence, LayersInformation.Instance.CivilFence.Name, 50.0), (fence.Type, fence.Layer, fence.Entity.ConstantWidth));
        }

        [Fact]
        public void BlockCommandsInsertTheirBlocks()
        {
            // The empty line cancels the gate placement, so only two blocks are inserted.
            var db = Run("Prirador_CivilBollards\n30,30\nPrirador_CivilGateMan\n\nPrirador_CivilUtilityPoles\n0,0\n");

            using var tr = db.TransactionManager.StartTransaction();
            var inserted = Civil<BlockReference>(db, tr);
            Assert.Equal(new[] { CivilEntityType.Bollards, CivilEntityType.UtilityPoles }, inserted.Select(i => i.Type));
            var bollards = inserted[0].Entity;
            Assert.Equal(LayersInformation.Instance.CivilBollards.Name, inserted[0].Layer);
            // The insert is centred on the picked point: 30 + 25 = 55 on each axis at its far
            // corner.
            Assert.Equal(new Point3d(30, 30, 0), bollards.Position);
            // The placeholder is a unit square, so the 50 mm size gives a 50 wide insert.
            Assert.Equal(new Point3d(55, 55, 0), bollards.GeometricExtents.MaxPoint);
            // The block definition is added to the block table under its civil name.
            Assert.True(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead)).Has(BlockNames.CivilBollards));
        }

        [Fact]
        public void RoadIsHatchedAlongItsPathWithAKeepOutZone()
        {
            // The text given to Drawing.Open answers the path prompts: two points, then an empty
            // line to finish.
            var doc = Drawing.Open("0,0\n100,0\n\n");
            var layer = LayersInformation.Instance.CivilRoadGravel;
            // The outline is expected 5 either side of the path from x 0 to 100 and the hatch
            // scale 50, matching the 10 and 50 passed here.
            new CivilDrawPath(doc).CreateRoad(layer, 50, 10, CivilEntityType.RoadGravel, AppConstants.RoadGravelType, out var roadId);
            new KeepoutZonesWorker(2000).CreateSingleRoadZone(roadId);
            // A worker with a zone of 0 is run too, and the test expects it to add no zone.
            new KeepoutZonesWorker(0).CreateSingleRoadZone(roadId);

            var db = doc.Database;
            using var tr = db.TransactionManager.StartTransaction();
            var outline = (AcadPolyline)tr.GetObject(roadId, OpenMode.ForRead);
            Assert.Equal((new Point3d(0, -5, 0), new Point3d(100, 5, 0)), (outline.GeometricExtents.MinPoint, outline.GeometricExtents.MaxPoint));

            var hatch = Assert.Single(Civil<Hatch>(db, tr)).Entity;
            Assert.Equal((AppConstants.RoadGravelType, 50.0, 1, layer.Name), (hatch.PatternName, hatch.PatternScale, hatch.NumberOfLoops, hatch.Layer));

            var lines = Civil<AcadPolyline>(db, tr);
            // Besides the outline, a centreline is drawn, and both are tagged.
            Assert.Equal(new[] { CivilEntityType.RoadCenterline, CivilEntityType.RoadGravel }, lines.Select(l => l.Type));

            // 2000 mm in a millimetre drawing; a zone of 0 is none.
            var zone = Assert.Single(db.GetEntities<AcadPolyline>(tr), p => p.Layer == LayersInformation.Instance.KeepOutZone.Name);
            // The zone reaches 2000 beyond the outline's far corner: 100 + 2000 = 2100 and 5 +
            // 2000 = 2005.
            Assert.Equal(new Point3d(2100, 2005, 0), zone.GeometricExtents.MaxPoint);
        }
    }
}
