/*
 * Tests the shared drawing services: unit conversion that follows the drawing's INSUNITS, layer
 * creation from definitions, arrow geometry, entity type tags and instance ids that survive a save
 * and reopen, scripted object selection, the command runner with progress, and error output to the
 * command line. Each test opens its own drawing through Drawing.Open, sometimes with a script and
 * an output writer that stand in for the command line, and asserts on the database or on the
 * captured text. The current units provider, VSUnitsconverter.CurrentUnits, is static, and tests
 * that convert units set it first.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.Constants;
using Solar.Core.Extensions;
using Solar.Standalone;
using Solar.Standalone.Exceptions;
using Solar.Standalone.GlobalTypes.Colors;
using SolarRooftop;
using Xunit;

namespace Tests.Solar004
{
    public class ServicesTests
    {
        [Fact]
        public void UnitsFollowTheCurrentDrawing()
        {
            VSUnitsconverter.CurrentUnits = DrawingUnitsManager.Instance;
            var doc = Drawing.Open();
            // Changing Insunits on the open drawing is all it takes; DrawingUnitsManager reads the
            // current drawing's units each time rather than caching them.
            doc.Database.Insunits = UnitsValue.Meters;

            Assert.Equal(DrawingUnits.Meters, DrawingUnitsManager.CurrentUnits);
            // In meters, 20000 mm converts to 20, with no rounding.
            Assert.Equal(20, 20000.ConvertMMUnrounded());
            Assert.Equal("m", DrawingUnitsManager.Instance.GetUnitName(DrawingUnitsManager.CurrentUnits));
            // The error message text is built in the current units, so the spacing limit shows up
            // as 0.01m.
            Assert.Contains("0.01m", ErrorMessages.CyvitiaProHorizontalSpacingError);
            // Civil units pair imperial with feet and metric with meters.
            Assert.Equal(DrawingUnits.Feet, DrawingUnits.Inches.GetCivilUnit());
            Assert.Equal(DrawingUnits.Meters, DrawingUnits.Millimeters.GetCivilUnit());

            doc.Database.Insunits = UnitsValue.Undefined;
            // A drawing with undefined units is treated as millimetres.
            Assert.Equal(DrawingUnits.Millimeters, DrawingUnitsManager.CurrentUnits);
        }

        [Fact]
        public void LayersAreMadeFromTheirDefinitions()
        {
            var doc = Drawing.Open();
            var db = doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // Create returns the layer's ObjectId, which is opened here to check the linetype
                // and colour taken from its definition.
                var fence = (LayerTableRecord)tr.GetObject(LayersInformation.Instance.CivilFence.Create(db, tr), OpenMode.ForRead);
                var tree = (LayerTableRecord)tr.GetObject(LayersInformation.Instance.CivilTreeExisting.Create(db, tr), OpenMode.ForRead);
                var linetypes = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead);

                // DASHED comes from the line type file; the tree line is in no file, so the layer
                // falls back to Continuous.
                Assert.Equal(linetypes["DASHED"], fence.LinetypeObjectId);
                Assert.Equal(linetypes["Continuous"], tree.LinetypeObjectId);
                Assert.Equal(IndexableColor.FromIndex(Aci.Gray), fence.Color.ToIndexableColor());

                // An existing layer keeps the colour the user gave it.
                fence.Color = AcadColors.FromIndex(Aci.Blue);
                // Calling Create again on an existing layer must not reset its colour to the
                // definition's gray.
                LayersInformation.Instance.CivilFence.Create(db, tr);
                Assert.Equal(IndexableColor.FromIndex(Aci.Blue), LayerWorker.GetLayerColor(fence.Name, db, tr));

                // A layer still in use is not removed.
                var line = new Line(new Point3d(0, 0, 0), new Point3d(1, 1, 0)) { Layer = fence.Name };
                line.AddToDatabase(db, tr);
                line.Color = AcadColors.FromIndex(Aci.Red);
                // SetLineType returns true once the linetype is set on the entity.
                Assert.True(line.SetLineType(LineTypes.Dashed));
                Assert.Equal((fence.Name, LineTypes.Dashed), (line.Layer, line.Linetype));
                Assert.Equal(IndexableColor.FromIndex(Aci.Red), line.Color.ToIndexableColor());
                // Both layers are asked to be removed, but the fence layer has a line on it and
                // must remain, while the unused tree layer goes.
                LayerWorker.RemoveLayer(fence.Name, db, tr);
                LayerWorker.RemoveLayer(tree.Name, db, tr);
                Assert.True(LayerWorker.LayerExists(fence.Name, db, tr));
                Assert.False(LayerWorker.LayerExists(tree.Name, db, tr));
            }
        }

        [Fact]
        public void ArrowsAreLiftedByTheirElevationUnturned()
        {
            // At -90 the arrow needs no turn, and it is still lifted.
            var arrow = EntityConstructor.CreateArrow(new Point3d(10, 20, 5), 4, 2, 3, -90, AcadColors.ByLayer, false);
            Assert.Equal(8, arrow.GetPoint3dAt(1).Z, 9);
        }

        [Fact]
        public void TagsStayWithTheDrawing()
        {
            var file = Path.GetTempFileName();
            var doc = Drawing.Open();
            var rack = Drawing.Add(doc, new Line(new Point3d(0, 0, 0), new Point3d(4, 0, 0)));
            string instanceId;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // Setting SolarEntityType tags the line as a rack; the instance id is created in
                // the same committed transaction.
                new AcadEntity(rack, doc.Database, tr).SolarEntityType = SolarEntityType.SolarRack.CurrentName;
                instanceId = ((Entity)tr.GetObject(rack, OpenMode.ForWrite)).UpdateInstanceId(tr);
                tr.Commit();
            }

            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // Not committed, so the drawing keeps the first type.
                new AcadEntity(rack, doc.Database, tr).SolarEntityType = SolarEntityType.SolarModule.CurrentName;
            }

            // The drawing is saved to disk and reopened so that the checks below read only what
            // was stored in the file.
            doc.Database.SaveAs(file);
            doc = Drawing.Open(file: file);
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var racks = EntitySelector.GetSolarEntitiesByType<Line>(SolarEntityType.SolarRack, doc.Database, tr);
                Assert.Equal(rack, Assert.Single(racks).ObjectId);
                // UpdateInstanceId on the reopened entity returns the stored id and does not issue
                // a new one.
                Assert.Equal(instanceId, racks[0].UpdateInstanceId(tr));
                Assert.Empty(EntitySelector.GetSolarEntitiesByType<Line>(SolarEntityType.SolarModule, doc.Database, tr));
            }

            // A drawing counts as a ground mount system once it holds a rack; a fresh empty
            // drawing does not.
            Assert.True(GroundMappingWorker.IsGroundMountSystem(doc));
            Assert.False(GroundMappingWorker.IsGroundMountSystem(Drawing.Open()));
        }

        [Fact]
        public void SelectionKeepsToTheAskedTypes()
        {
            var output = new StringWriter();
            var doc = Drawing.Open(output: output);
            var rack = Drawing.Add(doc, new Line(new Point3d(0, 0, 0), new Point3d(4, 0, 0)));
            var other = Drawing.Add(doc, new Line(new Point3d(0, 1, 0), new Point3d(4, 1, 0)));
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                new AcadEntity(rack, doc.Database, tr).SolarEntityType = SolarEntityType.SolarRack.CurrentName;
                tr.Commit();
            }

            // The script first picks the untagged line, then the rack, and a blank line ends the
            // selection.
            var script = $"{Handle(doc, other)}\n{Handle(doc, rack)}\n\n";
            var file = Path.GetTempFileName();
            doc.Database.SaveAs(file);
            doc = Drawing.Open(script, output, file);
            // The prompt only accepts Line entities tagged as racks, so the untagged line is
            // rejected with the message checked below.
            var ids = AcadUtility.SelectSolarObjects(doc, "Racks:", new[] { typeof(Line) }, SolarEntityType.SolarRack);

            Assert.Equal(new[] { rack }, ids);
            Assert.Contains("INFO0.0: Not selected or wrong selection", output.ToString());
            // With the script's answers used up, a second selection yields null instead of an
            // empty list.
            Assert.Null(AcadUtility.SelectSolarObjects(doc, "Racks:", new[] { typeof(Line) }, SolarEntityType.SolarRack));
        }

        /// <summary>
        /// Returns the object's handle as text, the form a scripted prompt answer takes.
        /// </summary>
        private static string Handle(Autodesk.AutoCAD.ApplicationServices.Document doc, ObjectId id)
        {
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                return tr.GetObject(id, OpenMode.ForRead).Handle.ToString();
            }
        }

        [Fact]
        public void RunnerWaitsForTheWorkAndShowsProgress()
        {
            var output = new StringWriter();
            Drawing.Open(output: output);
            var done = false;
            // The async work runs four 10 ms steps of 25 each, reaching 100% under the "Zones"
            // message.
            new CommandRunner(async progress =>
            {
                progress.Message = "Zones";
                for (var i = 0; i < 4; i++)
                {
                    await Task.Delay(10);
                    progress.AddValue(25);
                }

                done = true;
            }).Execute(true);

            // done is set only after the last await, so true proves that Execute(true) waited for
            // the whole task.
            Assert.True(done);
            Assert.Contains("Zones 100%", output.ToString());
            // A UserException thrown by the work passes out of Execute to the caller.
            Assert.Throws<UserException>(() => new CommandRunner(() => throw new UserException("stop")).Execute());
        }

        [Fact]
        public void ErrorsAreWrittenToTheCommandLine()
        {
            var output = new StringWriter();
            Drawing.Open(output: output);

            // Logger.Error and UserException.Error both write to the command line output captured
            // by the writer; the logger line carries the INFO0.0 prefix.
            Logger.Error(ErrorMessages.CableTypeNotSelected);
            new UserException("Check the road width").Error();

            Assert.Contains("INFO0.0: No cable type selected", output.ToString());
            Assert.Contains("Check the road width", output.ToString());
        }
    }
}
