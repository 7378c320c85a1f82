using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using SolarRooftop.Routing;
using Xunit;

namespace Tests.Solar004
{
    public class RoutingTests
    {
        [Fact]
        public void CablesRunAlongTraysAndTrenchesToTheirDevicesUnlessTooFar()
        {
            // Modules in rows from y 492 to 9401, a tray along y -500 and a trench up x 30000 to
            // the inverters; the string combiner boxes stand 2000 to the left of them.
            var doc = Layouts.Roof(false, out _);
            foreach (var (points, type) in new[] { (new[] { new Point3d(-1000, -500, 6000), new Point3d(30000, -500, 6000) }, SolarEntityType.CableTrayPath), (new[] { new Point3d(30000, -500, 6000), new Point3d(30000, 20000, 6000) }, SolarEntityType.Trench) })
            {
                var id = Drawing.Add(doc, new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(points), false));
                using var tr = doc.TransactionManager.StartTransaction();
                if (type == SolarEntityType.CableTrayPath)
                {
                    new CableTrayPath(CableTrayType.Roof).WriteInfoToEntity((Polyline3d)tr.GetObject(id, OpenMode.ForWrite), doc.Database, tr, LayersInformation.Instance.TrayLVIDC);
                }
                else
                {
                    new AcadEntity(id, doc.Database, tr).SolarEntityType = type.CurrentName;
                }

                tr.Commit();
            }

            Layouts.Strings().Save(doc.Database);
            var db = Layouts.Run(doc, string.Join("\n", "Prirador_InsertInverters", "30000,20000,6000", "30000,25000,6000",
                "Prirador_InsertStringCombinerBoxes", "28000,20000,6000", "28000,25000,6000", "Prirador_MappingStringReset", "Prirador_MappingStringAuto"));
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            db.SaveAs(file);
            var output = new StringWriter();
            doc = Drawing.Open(output: output, file: file);

            // As the window routes, with the drawing's settings in its units.
            var settings = DrawingSettingsManager.CurrentDrawingSettings.DCCalcSettings;
            settings.UnitsSettings.UseMM = false;
            Assert.False(new CableRouter(doc, settings).Route(out var routings));

            // The top three strings lie more than 6000 from the tray; the two others reach their
            // box, and both boxes their inverters, each with a plus and a minus cable.
            Assert.Contains("Not all strings columns are not in cable tray path", output.ToString());
            Assert.Equal((4, 4), (routings.Count(r => r.PolarityType == Polarity.PolarityType.Plus), routings.Count(r => r.PolarityType == Polarity.PolarityType.Minus)));
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var strings = EntitySelector.GetSolarEntitiesByType<Polyline3d>(SolarEntityType.CableRouting, doc.Database, tr)
                    .Where(r => AcadAttributesWorker.GetValue(r.ObjectId, AttributeNames.CableRoutingType, tr) == nameof(CableRoutingType.StringCombinerBox)).ToList();
                Assert.Equal(4, strings.Count);
                Assert.All(strings, r => Assert.Contains(new Point3d(30000, -500, 6000), Enumerable.Range(0, (int)r.EndParam + 1).Select(i => r.GetPointAtParameter(i))));
                Assert.All(strings, r => Assert.True(r.GetPointAtParameter(r.EndParam) == new Point3d(28000, 25000, 6000)));
            }

            file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            doc.Database.SaveAs(file);
            var counted = Layouts.Run(Drawing.Open(file: file), "Prirador_CableCount\n29000,10000\n31000,10000\n");
            using (var tr = counted.TransactionManager.StartTransaction())
            {
                Assert.Equal("4\n+ 2\n- 2", Assert.Single(counted.GetEntities<MLeader>(tr)).MText.Contents);
            }

            var deleted = Layouts.Run(Drawing.Open(file: file), "Prirador_Delete_DCRoutings\n");
            using var reading = deleted.TransactionManager.StartTransaction();
            Assert.Empty(CableRouting.GetFromDrawing(deleted, reading));
        }

        [Fact]
        public void DCSettingsCompoundDropsAndKeepTheTrayDistanceInMillimetres()
        {
            var doc = Drawing.Open();
            doc.Database.Insunits = UnitsValue.Meters;
            var settings = new DCCalcSettings { MaxVoltageDropYConnector = 1, MaxVoltageDropStringCombinerBox = 1, MaxVoltageDropInverter = 1 };
            Assert.Equal(2.9701, settings.MaxVoltageDrop, 9);

            settings.UnitsSettings.UseMM = false;
            Assert.Equal(6, settings.MaxDistanceToTray);
            settings.MaxDistanceToTray = 2.5;
            settings.UnitsSettings.UseMM = true;
            Assert.Equal(2500, settings.MaxDistanceToTray);
        }
    }
}
