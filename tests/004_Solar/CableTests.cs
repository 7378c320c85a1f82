/*
 * Integration tests for the cable commands, each driving a drawing through a typed command script
 * and then reading the saved result. Line3d and Routing add 3D polylines and tag them with a solar
 * entity type and a polarity, each inside its own committed transaction, and Cables builds the
 * shared fixture from them. The tests check the cable ribbon tab, the leader that counts routings
 * where a pointer crosses a tray, tray paths drawn on a roof or converted from entities, and the
 * deletion of routings.
 */
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Windows;
using Solar.Core;
using Solar.Core.Constants;
using SolarRooftop.Ribbon;
using Xunit;

namespace Tests.Solar004
{
    public class CableTests
    {
        private static ObjectId Line3d(Document doc, params Point3d[] points)
        {
            // The polylines are open, three-dimensional and of the simple type; Drawing.Add
            // returns the id used to tag them afterwards.
            return Drawing.Add(doc, new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(points), false));
        }

        private static ObjectId Routing(Document doc, double x, Polarity.PolarityType polarity)
        {
            var id = Line3d(doc, new Point3d(x, 0, 0), new Point3d(x, 100, 0));
            // The polyline is added before this transaction opens, so the type tag and the
            // attribute are written to an id that already exists.
            using var tr = doc.TransactionManager.StartTransaction();
            new AcadEntity(id, doc.Database, tr).SolarEntityType = SolarEntityType.CableRouting.CurrentName;
            // The polarity is stored as the enum member's name, Plus or Minus.
            AcadAttributesWorker.AddValue(id, new AcadAttribute(AttributeNames.PolarityType, polarity.ToString()), tr);
            tr.Commit();
            return id;
        }

        /// <summary>
        /// A tray path along x = 0 and a trench along x = 50, both from y 0 to 100, crossed by
        /// routings at x -5 and -3 (plus) and 5 (minus); one more routing at x 200.
        /// </summary>
        private static Document Cables()
        {
            var doc = Drawing.Open();
            var tray = Line3d(doc, new Point3d(0, 0, 0), new Point3d(0, 100, 0));
            var trench = Line3d(doc, new Point3d(50, 0, 0), new Point3d(50, 100, 0));
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // The tray is written as a roof tray on the LVIDC tray layer, while the trench
                // gets only its entity type.
                new CableTrayPath(CableTrayType.Roof).WriteInfoToEntity((Polyline3d)tr.GetObject(tray, OpenMode.ForWrite), doc.Database, tr, LayersInformation.Instance.TrayLVIDC);
                new AcadEntity(trench, doc.Database, tr).SolarEntityType = SolarEntityType.Trench.CurrentName;
                tr.Commit();
            }

            Routing(doc, -5, Polarity.PolarityType.Plus);
            Routing(doc, -3, Polarity.PolarityType.Plus);
            Routing(doc, 5, Polarity.PolarityType.Minus);
            Routing(doc, 200, Polarity.PolarityType.Minus);
            return doc;
        }

        [Fact]
        public void CableTabIsMadeShownAndListsTheCableTypes()
        {
            Layouts.Run(Drawing.Open(), "Prirador_CableCivilTab\n");
            Assert.Equal(RibbonTabIds.CableCivil, ComponentManager.Ribbon.ActiveTab.Id);
            // The active tab is static ribbon state shared across tests; it is set back to the
            // main tab here before the combo is read.
            ComponentManager.Ribbon.ActiveTab = RibbonMain.Tab;
            var types = RibbonCableCivilTab.Tab.Panels.SelectMany(p => p.Source.Items).OfType<RibbonCombo>().Single();
            // The one combo across all of the tab's panels is the cable type list, expected to
            // hold seven entries.
            Assert.Equal(7, types.Items.Count);
            Assert.Equal(LayersInformation.Instance.TrayNameRoofNotSelectedForDisplay, RibbonCableCivilTab.GetCurrentLayerText());
        }

        [Fact]
        public void CountLeaderPointsAtTheCrossingWithTheCountsAlsoUnderATurnedCompass()
        {
            var doc = Cables();
            // The compass sits on a small boundary far from the cables and is turned 30 degrees,
            // so the counts are checked under a compass that is not straight.
            Layouts.LinkCompass(doc, Layouts.Boundary(doc, new Point3d(1000, 1000, 0), 10, 10), 30);
            var output = new StringWriter();
            // The first pointer crosses nothing and is asked again.
            var db = Layouts.Run(doc, "Prirador_CableCount\n100,10\n120,20\n-10,50\n10,60\n", output);

            // The first pointer runs from (100, 10) to (120, 20), right of both the tray at x 0
            // and the trench at x 50, so it crosses neither and this message comes before the
            // second pointer is read.
            Assert.Contains("Указатель не пересекает лоток или траншею.", output.ToString());
            using var tr = db.TransactionManager.StartTransaction();
            var leader = Assert.Single(db.GetEntities<MLeader>(tr));
            // The second pointer runs from x -10 to 10, crossing the routings at -5, -3 and 5 but
            // not the one at 200: total 3, plus 2 and minus 1, one per line.
            Assert.Equal("3\n+ 2\n- 1", leader.MText.Contents);
            Assert.Equal(LayersInformation.Instance.CableCount.Name, leader.Layer);
            // It meets the tray at x 0 halfway along, so y is 50 + 0.5 × 10 = 55; the leader
            // starts there and ends at the pointer's second point.
            Assert.True(leader.GetFirstVertex(0) == new Point3d(0, 55, 0));
            Assert.True(leader.GetLastVertex(0) == new Point3d(10, 60, 0));
        }

        [Fact]
        public void DrawnTrayPathSnapsToTheRoofAndNeedsACableType()
        {
            var doc = Drawing.Open();
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                // Centred on (0, 0, 3000) with height 6000, the box spans z 0 to 6000 and x and y
                // -50 to 50.
                var roof = EntityConstructor.CreateCubeSolid(new Point3d(0, 0, 3000), 100, 100, 6000, AcadColors.ByLayer);
                roof.LayerId = LayersInformation.Instance.RoofSurface.Create(doc.Database, tr);
                roof.AddToDatabase(doc.Database, tr);
                tr.Commit();
            }

            // The tab is recreated so that the first run starts with no cable type chosen, which
            // the output below expects.
            RibbonCableCivilTab.Recreate();
            var output = new StringWriter();
            // The empty last line ends point input; with no cable type, nothing is drawn.
            var unchosen = Layouts.Run(doc, "Prirador_CableTrayPath\n1,1\n5,5\n\n", output);
            Assert.Contains("No cable type selected", output.ToString());
            using (var tr = unchosen.TransactionManager.StartTransaction())
            {
                Assert.Empty(unchosen.GetEntities<Polyline3d>(tr));
            }

            // Choosing TrayLVAC in the ribbon combo supplies the cable type the second run uses.
            RibbonCableCivilTab.Tab.Panels[0].Source.Items.OfType<RibbonCombo>().Single().Current = CableTypesKeyword.TrayLVAC;
            var db = Layouts.Run(doc, "Prirador_CableTrayPath\n1,1\n5,5\n-20,30\n\n");
            using var reading = db.TransactionManager.StartTransaction();
            var path = Assert.Single(CableTrayPath.GetFromDrawing(db, reading));
            var line = path.GetEntity(reading);
            Assert.Equal(LayersInformation.Instance.TrayLVAC.Name, line.Layer);
            // All three picked points lie over the roof box, so every vertex is raised to its top
            // at z 6000.
            Assert.Equal(new[] { 6000.0, 6000, 6000 }, Enumerable.Range(0, 3).Select(i => line.GetPointAtParameter(i).Z));
        }

        [Fact]
        public void ConvertedPathCarriesItsTrayTypeAndOtherEntitiesAreRefused()
        {
            var doc = Drawing.Open();
            var flat = Drawing.Add(doc, new Autodesk.AutoCAD.DatabaseServices.Line(new Point3d(0, 0, 0), new Point3d(9, 0, 0)));
            var path = Line3d(doc, new Point3d(0, 0, 0), new Point3d(0, 9, 3));
            var output = new StringWriter();
            // HVAC answers the tray keyword prompt; the plain Line is picked first and refused,
            // then the 3D polyline is converted.
            var db = Layouts.Run(doc, $"Prirador_ConvertToTrayPath\nHVAC\n{Layouts.Handle(doc, flat)}\n{Layouts.Handle(doc, path)}\n", output);

            Assert.Contains(ErrorMessages.WrongPolylineType, output.ToString());
            using var tr = db.TransactionManager.StartTransaction();
            var converted = Assert.Single(CableTrayPath.GetFromDrawing(db, tr));
            // The converted path is expected to be a roof tray named by the HVAC layer's source
            // name.
            Assert.Equal((CableTrayType.Roof, LayersInformation.Instance.TrayHVAC.SourceName), (converted.TrayType, converted.TrayName));
            Assert.Equal(LayersInformation.Instance.TrayHVAC.Name, converted.GetEntity(tr).Layer);
        }

        [Fact]
        public void DeleteRemovesEveryRoutingAndNothingElse()
        {
            var db = Layouts.Run(Cables(), "Prirador_Delete_DCRoutings\n");
            using var tr = db.TransactionManager.StartTransaction();
            // All four routings go, while the tray path and the trench stay, leaving only those
            // two of the six 3D polylines.
            Assert.Empty(CableRouting.GetFromDrawing(db, tr));
            Assert.Single(CableTrayPath.GetFromDrawing(db, tr));
            Assert.Single(Trench.GetFromDrawing(db, tr));
            Assert.Equal(2, db.GetEntities<Polyline3d>(tr).Count);
        }
    }
}
