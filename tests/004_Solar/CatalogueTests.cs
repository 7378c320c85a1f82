/*
 * Tests for the equipment catalogue kept in the storage folder: saving modules, racks and
 * transformers through the editors, reloading them, renaming duplicate racks, comparing entries
 * and drawing a rack's side-view dimensions. The constructor points StorageContainer.Folder at a
 * fresh random temp path, and xUnit builds a new instance for each fact, so every test starts from
 * an empty catalogue. Module and Rack return new objects on each call, so tests can change them
 * freely.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using Solar.Core.Utilities;
using SolarLayout.Preview;
using Xunit;

namespace Tests.Solar004
{
    public class CatalogueTests
    {
        public CatalogueTests()
        {
            StorageContainer.Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        private static Module Module()
        {
            return new Module { Brand = "Sun", ModuleType = "S400", Width = 1000, Length = 2000, Thickness = 35, Power = 400 };
        }

        private static Rack Rack(Module module)
        {
            return new Rack
            {
                Name = "Table", Module = module, ModuleOrient = ModuleOrientation.Portrait, ModuleHorizontalCount = 10, ModuleVerticalCount = 2,
                ModuleBetweenDistance = 20, ModuleBetweenDistanceVert = 20, HorizontalOffsetModules = 100, VerticalOffsetModules = 50,
                Angle = 30, HeightBottomSide = 800, NumberOfPile = 4, PilesBetweenDistance = 3000,
            };
        }

        [Fact]
        public void CatalogueKeepsWhatTheWindowsSave()
        {
            var storage = StorageContainer.Load();
            Assert.Empty(storage.Modules);
            Assert.Empty(storage.Racks);

            var modules = new DatabaseEditor<Module>(storage, storage.Modules);
            var module = modules.Add(Module());
            modules.Save();
            // The rack refers to the module instance the editor returned, which the reload below
            // must keep as one shared object.
            Assert.True(storage.SaveRacks(new List<Rack> { Rack(module) }));

            // A second transformer like the first is dropped, a deleted one is gone.
            var transformers = new DatabaseEditor<Transformer>(storage, storage.Transformers);
            transformers.Add(new Transformer { Brand = "T", ACPower = 1000 });
            transformers.Add(new Transformer { Brand = "T", ACPower = 1000 });
            transformers.Delete(transformers.Add(new Transformer { Brand = "Old" }));
            // The second transformer matches the first and the deleted one is dropped, so Save is
            // expected to report 1.
            Assert.Equal(1, transformers.Save());

            var loaded = StorageContainer.Load();
            var rack = Assert.Single(loaded.Racks);
            // Assert.Same checks reference identity: the loaded rack points at the loaded module
            // object itself, not a copy.
            Assert.Same(Assert.Single(loaded.Modules), rack.Module);
            Assert.Equal((1000.0, 2000.0, true), (rack.Module.Width, rack.Module.Length, rack.Module.IsUserCreated));
            // The offset on both sides plus ten 1000 wide modules and nine gaps of 20: 100 + 10000
            // + 180 + 100 = 10380.
            Assert.Equal(100 + 10 * 1000 + 9 * 20 + 100, rack.Length);
            Assert.Equal("T", Assert.Single(loaded.Transformers).Brand);

            // Modules are edited in drawing units, and kept in millimetres.
            var doc = Drawing.Open();
            doc.Database.Insunits = UnitsValue.Meters;
            loaded.UnitsSettings.UseMM = false;
            // With the drawing in metres and UseMM off, 1000 mm reads as 1, and 1.1 set here is
            // stored as 1100 after saving.
            Assert.Equal(1, rack.Module.Width);
            rack.Module.Width = 1.1;
            loaded.Save();
            Assert.Equal(1100, StorageContainer.Load().Modules[0].Width);
        }

        [Fact]
        public void RackSettingsMarkUnsetSpacingAndRenameDuplicates()
        {
            var storage = StorageContainer.Load();
            var first = Rack(null);
            first.ModuleBetweenDistance = 0;
            var second = Rack(null);
            second.Name = "TABLE";

            // The dialog opens again with these racks; nothing is kept until the names differ.
            var edited = new List<Rack> { first, second };
            // Names that differ only by case count as duplicates: the second is renamed TABLE (1)
            // and SaveRacks returns false without writing anything.
            Assert.False(storage.SaveRacks(edited));
            Assert.Equal(new[] { "Table", "TABLE (1)" }, edited.Select(r => r.Name));
            // A spacing of 0 is expected to become -1 on ModuleBetweenDistance, while
            // ModuleBetweenDistanceHorz reads 0.
            Assert.Equal(-1, first.ModuleBetweenDistance);
            Assert.Equal(0, first.ModuleBetweenDistanceHorz);
            Assert.Empty(StorageContainer.Load().Racks);

            // The same list, now with distinct names, saves on the second call.
            Assert.True(storage.SaveRacks(edited));
            Assert.Equal(2, StorageContainer.Load().Racks.Count);
        }

        [Fact]
        public void EntriesCompareByTheirCatalogueProperties()
        {
            var module = Module();
            var other = Module();
            Assert.True(DatabaseUtility.GetComparer(module).Equals(module, other));
            Assert.Empty(DatabaseUtility.GetDifferingProperties(module, other));

            other.Power = 410;
            Assert.False(DatabaseUtility.GetComparer(module).Equals(module, other));
            Assert.Equal(nameof(global::Solar.Core.Module.Power), Assert.Single(DatabaseUtility.GetDifferingProperties(module, other)).Name);
            // Entries of two different catalogue types are expected to differ in four properties.
            Assert.Equal(4, DatabaseUtility.GetDifferingProperties(new LVCabinet(), new Transformer()).Count());
        }

        [Fact]
        public void SideViewDimensionsLieInTheRackCrossSection()
        {
            var rack = Rack(Module());
            var doc = Drawing.Open();
            var entities = new PreviewDimGenerator(doc).Generate(rack, PreviewType.Left);

            // The left view is drawn in the plane x = 0, so every entity's extents have zero width
            // in x.
            Assert.All(entities, e => Assert.Equal((0.0, 0.0), (e.GeometricExtents.MinPoint.X, e.GeometricExtents.MaxPoint.X)));
            // Height dimensions are the rotated ones measured from z 0 upward.
            var heights = entities.OfType<RotatedDimension>().Where(d => d.XLine1Point.Z == 0 && d.XLine2Point.Z > 0).Select(d => d.XLine2Point.Z);
            Assert.Equal(new[] { 800, rack.HeightTopSide }, heights);
            Assert.All(entities.OfType<RotatedDimension>(), d => Assert.Equal(doc.Database.Dimstyle, d.DimensionStyle));
            // Two 2000 long portrait modules, one gap of 20 and offsets of 50 at both ends give
            // 4120 along the slope; at 30 degrees half of that, 2060, rises above the 800 bottom
            // edge, so the top is at 2860.
            Assert.Equal(800 + (2 * 50 + 2 * 2000 + 20) * 0.5, rack.HeightTopSide, 6);
        }
    }
}
