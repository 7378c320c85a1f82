/*
 * Checks the host end to end: a drawing with one solid is saved, a session loads the plugin and
 * runs a script naming an unknown command, and the file is reopened. The output must report
 * loading, the active ribbon tab and the unknown command, and the solid must come back unchanged.
 */
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Host;
using Solar.Core;
using Solar.Plugin;
using Xunit;

namespace Tests.Solar004
{
    public class HostTests
    {
        [Fact]
        public void HostStartsThePlugInAndKeepsTheDrawing()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var drawing = new Database();
            using (var transaction = drawing.TransactionManager.StartTransaction())
            {
                var blocks = (BlockTable)transaction.GetObject(drawing.BlockTableId, OpenMode.ForRead);
                var model = (BlockTableRecord)transaction.GetObject(blocks[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                // The point is the box's centre, so sizes 2, 4 and 6 give extents 9 to 11, 18 to
                // 22 and 27 to 33.
                model.AppendEntity(EntityConstructor.CreateCubeSolid(new Point3d(10, 20, 30), 2, 4, 6, Color.FromColorIndex(ColorMethod.ByColor, 1)));
                transaction.Commit();
            }
            drawing.SaveAs(file);

            var output = new StringWriter();
            new Session(typeof(PluginStart).Assembly, new StringReader("Prirador_NoSuchCommand\n"), output).Run(file);

            Assert.Contains("Loading Solar.Plugin.PluginStart", output.ToString());
            Assert.Contains("Ribbon tab PRIRADOR.CAD (active)", output.ToString());
            Assert.Contains("Unknown command \"Prirador_NoSuchCommand\".", output.ToString());
            var reopened = Database.Open(file);
            using var reading = reopened.TransactionManager.StartTransaction();
            var space = (BlockTableRecord)reading.GetObject(((BlockTable)reading.GetObject(reopened.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForRead);
            // Single fails if the session added anything to model space or removed the solid.
            var box = ((Entity)reading.GetObject(space.Cast<ObjectId>().Single(), OpenMode.ForRead)).GeometricExtents;
            Assert.Equal((new Point3d(9, 18, 27), new Point3d(11, 22, 33)), (box.MinPoint, box.MaxPoint));
        }
    }
}
