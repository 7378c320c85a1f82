using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Standalone.Classes;
using SolarRooftop.Routing;
using Xunit;

namespace Tests.Solar004
{
    public class RoutingTests
    {
        private static ObjectId AddPath(Document doc, SolarEntityType type, params Point3d[] points)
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
            return id;
        }

        /// <summary>
        /// Copper cables of 4, 6 and 10 mm² at a cable temperature of 60 °C.
        /// </summary>
        private static void Cables(DCCalcSettings settings)
        {
            settings.CableTemperature = 60;
            settings.Cables.AddRange(new[] { 4, 6, 10 }.Select(s => new Cable { Brand = "Cu" + s, Material = CableMaterial.Copper, CrossSection = s, Resistance = 0.0175, TempCoefficient = 0.00393 }));
        }

        private static string CableOf(Polyline3d routing, DCCalcSettings settings, Transaction tr)
        {
            return settings.Cables.Single(c => c.DatabaseId == AcadAttributesWorker.GetValue(routing.ObjectId, AttributeNames.CableId, tr)).Brand;
        }

        [Fact]
        public void CablesRunAlongTraysAndTrenchesToTheirDevicesUnlessTooFar()
        {
            // Modules in rows from y 492 to 9401, a tray along y -500 and a trench up x 30000 to
            // the inverters; the string combiner boxes stand 2000 to the left of them.
            var doc = Layouts.Roof(false, out _);
            AddPath(doc, SolarEntityType.CableTrayPath, new Point3d(-1000, -500, 6000), new Point3d(30000, -500, 6000));
            AddPath(doc, SolarEntityType.Trench, new Point3d(30000, -500, 6000), new Point3d(30000, 20000, 6000));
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
            settings.MaxVoltageDropInverter = 0.25;
            Cables(settings);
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
                // The boxes' legs run 2 m and 10.4 m to their inverters, carrying 3 and 2 strings of
                // 11 A at 410 V: the loops drop 0.16 % on Cu4, and 0.38 % on Cu6 and 0.23 % on Cu10.
                var boxes = EntitySelector.GetSolarEntitiesByType<Polyline3d>(SolarEntityType.CableRouting, doc.Database, tr)
                    .Where(r => AcadAttributesWorker.GetValue(r.ObjectId, AttributeNames.CableRoutingType, tr) == nameof(CableRoutingType.Inverter));
                Assert.Equal(new[] { "Cu10", "Cu10", "Cu4", "Cu4" }, boxes.Select(r => CableOf(r, settings, tr)).OrderBy(c => c));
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
        public void RoutesRunAcrossPathsBetweenTheirVerticesAndAnEndTheNetworkCannotReachIsReported()
        {
            // The two top strings of the roof feed an inverter straight. A tray at Z 6500 along
            // y 10500 runs across a trench at Z 5200 between the vertices of both; the trench goes
            // up to the end of a second tray along y 14000, beside whose start the inverter stands.
            var doc = Layouts.Roof(false, out _);
            AddPath(doc, SolarEntityType.CableTrayPath, new Point3d(0, 10500, 6500), new Point3d(20000, 10500, 6500));
            AddPath(doc, SolarEntityType.CableTrayPath, new Point3d(0, 14000, 6500), new Point3d(10000, 14000, 6500));
            var trench = AddPath(doc, SolarEntityType.Trench, new Point3d(10000, 14000, 5200), new Point3d(10000, 8000, 5200));
            var input = new MPPInput();
            input.AddNewString(new StringConfigItem());
            input.AddNewString(new StringConfigItem());
            var config = Layouts.Strings();
            config.Transformers[0].LVCabinets[0].Inverters.RemoveAt(1);
            config.Transformers[0].LVCabinets[0].Inverters[0].Trackers[0].Inputs[0] = input;
            config.Save(doc.Database);
            var db = Layouts.Run(doc, string.Join("\n", "Prirador_InsertInverters", "-1500,15000,6000", "", "Prirador_MappingStringReset", "Prirador_MappingStringAuto"));
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            db.SaveAs(file);
            var output = new StringWriter();
            doc = Drawing.Open(output: output, file: file);

            var settings = new DCCalcSettings { MaxVoltageDropInverter = 0.6 };
            Cables(settings);
            Assert.True(new CableRouter(doc, settings).Route(out var routings));
            Assert.Equal(4, routings.Count);
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // Each leg runs 28.1 m (the top string) or 29.6 m. At 11 A and 410 V the loops
                // drop 0.76 % and 0.80 % on Cu4, 0.51 % and 0.54 % on Cu6; a leg alone 0.38 %
                // and 0.40 % on Cu4.
                foreach (var route in EntitySelector.GetSolarEntitiesByType<Polyline3d>(SolarEntityType.CableRouting, doc.Database, tr))
                {
                    var points = Enumerable.Range(0, (int)route.EndParam + 1).Select(i => route.GetPointAtParameter(i)).ToList();
                    Assert.Equal(new[] { new Point3d(10000, 10500, 6500), new Point3d(10000, 10500, 5200), new Point3d(10000, 14000, 5200), new Point3d(10000, 14000, 6500), new Point3d(0, 14000, 6500), new Point3d(-1500, 15000, 6000) }, points.Skip(2));
                    Assert.Equal("Cu6", CableOf(route, settings, tr));
                }
            }

            using (var tr = doc.TransactionManager.StartTransaction())
            {
                tr.GetObject(trench, OpenMode.ForWrite).Erase();
                tr.Commit();
            }

            Assert.False(new CableRouter(doc, settings).Route(out routings));
            Assert.Empty(routings);
            Assert.Contains("Cable Tray paths are not properly cabled!", output.ToString());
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
