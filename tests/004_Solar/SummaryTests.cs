/*
 * Checks three results in a drawing: keep-out zones drawn around solids on roof layers, the rack,
 * module and inverter rows built from a ground layout's PV arrays, and whether the ribbon toggle
 * matches the summary palette. Each test builds its drawing through shared helpers and runs the
 * commands. It then reads back entities or summary rows in a fresh transaction.
 */
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.SummaryTables;
using SolarLayout.Builder;
using SolarRooftop;
using SolarRooftop.Ribbon;
using Xunit;

namespace Tests.Solar004
{
    public class SummaryTests
    {
        [Fact]
        public void KeepOutZonesReachBeyondObstaclesAndInFromRoofEdges()
        {
            var doc = Drawing.Open();
            // Meters let the solid sizes below be read directly as the metre distances the zones
            // are checked against.
            doc.Database.Insunits = UnitsValue.Meters;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                foreach (var (center, size, layer) in new[] { (new Point3d(10, 5, 3), 20.0, LayersInformation.Instance.RoofSurface), (new Point3d(5, 5, 6.5), 1.0, LayersInformation.Instance.RoofObstacle) })
                {
                    // The expected zones show the roof's footprint spanning 0 to 20 by 0 to 10,
                    // and the obstacle's spanning 4.5 to 5.5 by 4.75 to 5.25.
                    var solid = EntityConstructor.CreateCubeSolid(center, size, size / 2, 1, AcadColors.ByLayer);
                    solid.LayerId = layer.Create(doc.Database, tr);
                    solid.AddToDatabase(doc.Database, tr);
                }

                tr.Commit();
            }

            // As the command does: a copy of the drawing's settings, in drawing units.
            var settings = DrawingSettingsManager.CurrentDrawingSettings.KeepOutSettings.Clone();
            settings.UnitsSettings.UseMM = false;
            new CommandRunner(new KeepoutZonesWorker(doc, settings).CreateZones).Execute();
            // A second run must still leave only two zones, so rerunning the worker replaces the
            // zones rather than adding more.
            new CommandRunner(new KeepoutZonesWorker(doc, settings).CreateZones).Execute();

            using var reading = doc.TransactionManager.StartTransaction();
            // Ordering by left edge puts the roof zone (x from 1) before the obstacle zone (x from
            // 4).
            var zones = doc.Database.GetEntities<Autodesk.AutoCAD.DatabaseServices.Polyline>(reading).Where(p => p.Layer == LayersInformation.Instance.KeepOutZone.Name)
                .Select(p => p.GeometricExtents).OrderBy(e => e.MinPoint.X).ToList();
            // The default distances: 500 mm round obstacles, 1000 mm in from roof edges.
            Assert.Equal(2, zones.Count);
            // Roof inset by 1 on each side: 0+1=1 and 20−1=19 across, 0+1=1 and 10−1=9 deep.
            Assert.True(zones[0].MinPoint == new Point3d(1, 1, 0) && zones[0].MaxPoint == new Point3d(19, 9, 0));
            // Obstacle grown by 0.5 on each side: 4.5−0.5=4 to 5.5+0.5=6, and 4.75−0.5=4.25 to
            // 5.25+0.5=5.75.
            Assert.True(zones[1].MinPoint == new Point3d(4, 4.25, 0) && zones[1].MaxPoint == new Point3d(6, 5.75, 0));
        }

        [Fact]
        public void SummaryRowsCountRacksModulesAndInvertersWithTotals()
        {
            var doc = Layouts.Ground(out var straight, out _);
            var third = Layouts.Boundary(doc, new Point3d(0, 40000, 0), 12000, 4000);
            var shortRack = Layouts.Rack();
            shortRack.Name = "Short";
            shortRack.ModuleHorizontalCount = 5;
            new LayoutBuilder(doc).Build(shortRack, new[] { third });
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var boundary = LayoutBoundary.CreateFromEntity(straight, tr);
                var rack = RackInstance.GetFromDrawing(doc.Database, tr, true).First(r => r.SolarBoundaryOwnerId == boundary.Id);
                // Two modules are omitted from the one rack on the straight boundary, which gives
                // the 2 in that rack's row and in the total.
                rack.SetOmitModules(rack.Modules.Take(2).ToList(), doc.Database, tr);
                tr.Commit();
            }

            Layouts.Strings().Save(doc.Database);
            // Resetting and then auto-mapping the saved strings assigns them to inverters, which
            // the AC rows below read.
            var db = Layouts.Run(doc, "Prirador_MappingStringReset\nPrirador_MappingStringAuto\n");

            using var reading = db.TransactionManager.StartTransaction();
            var arrays = SummaryPVArray.GetFromDrawing(db, reading);
            var racks = SummaryRowsBuilder.BuildRacksRows(arrays, true, false, db, reading);
            // The first array's racks form two rows, with the rack that has omitted modules on its
            // own row; the total rack count is 1+5+6+2=14.
            Assert.Equal(new[] { ("PV Array 1", "Table", "1", 2), ("PV Array 1", "Table", "5", 0), ("PV Array 2", "Table", "6", 0), ("PV Array 3", "Short", "2", 0), ("Total", null, "14", 2) },
                racks.Select(r => (r.PVArrayName, r.RackName, r.RackQuantity, r.OmittedModules)));
            // A table rack covers 10.38 m by 3.568 m of ground.
            Assert.Equal("185.18", racks[1].PVGroundCoverage);
            Assert.Equal("10x2", racks[1].ModuleAmount);

            var modules = SummaryRowsBuilder.BuildModuleRows(arrays, true, false, 1);
            // At 0.4 per module: 6×20−2=118 gives 47.2, 6×20=120 gives 48, and two short racks of
            // 5×2 give 20 and 8, for a total of 258 and 103.2.
            Assert.Equal(new[] { ("PV Array 1", "118", "47.2", "180°"), ("PV Array 2", "120", "48", "150°"), ("PV Array 3", "20", "8", "180°"), ("Total", "258", "103.2", null) },
                modules.Select(m => (m.PVArrayName, m.ModuleQuantity, m.PVPower, m.AzimuthExact)));

            var ac = SummaryRowsBuilder.BuildACData(arrays, null, 25);
            var inverters = ac.GetRowsPerInverter().ToList();
            // Five strings of 10 modules are split over two inverters, three and two.
            Assert.Equal(new[] { (3, 10), (2, 10) }, inverters.Select(i => (i[0].StringAmount, i[0].ModulesPerString)));
            Assert.Equal((20.0, 2, 50), (ac.TotalRow.TotalDC, ac.TotalRow.Quantity, ac.TotalRow.BranchCount));
        }

        [Fact]
        public void RibbonShowsWhetherTheSummaryPaletteIsOpen()
        {
            Layouts.Run(Drawing.Open(), "");
            var button = RibbonMain.Tab.Panels.SelectMany(p => p.Source.Items).OfType<Autodesk.Windows.RibbonToggleButton>().Single(b => b.Id == "InstalledSystems");
            button.IsChecked = true;
            RibbonSummaryTableState.Update();
            // No summary palette is open, so the update clears the forced check.
            Assert.False(button.IsChecked);
        }
    }
}
