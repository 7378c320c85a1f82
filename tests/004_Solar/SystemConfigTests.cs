/*
 * Exercises the electrical configuration tree of transformers, LV cabinets, inverters, trackers,
 * inputs, Y-connectors and strings. It covers how copies are linked and counted as alike, how
 * removal and duplication treat children and ids, how the tree is saved with a drawing and loaded
 * back, and how manual and automatic insert commands place device blocks. Each test builds the
 * tree with Config and may save it into a fresh drawing through Drawing. It then runs commands
 * from a script and reloads with SystemConfig.Load, so results are read from the stored
 * configuration.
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
    public class SystemConfigTests
    {
        /// <summary>
        /// Two transformers, the second a copy of the first, each with a cabinet, an inverter, a
        /// tracker, and an input through a string combiner box taking a string and a Y-connector
        /// of two strings.
        /// </summary>
        private static SystemConfig Config()
        {
            var input = new MPPInput { StringCombinerBox = new StringCombinerBox { Brand = "Box", Width = 600, Depth = 200 } };
            input.AddNewString(new StringConfigItem { ModuleCount = 20 });
            var yConnector = new YConnectorConfigItem { Device = new YConnector { Brand = "Y" } };
            yConnector.AddNewString(new StringConfigItem { ModuleCount = 20 });
            yConnector.AddNewString(new StringConfigItem { ModuleCount = 20 });
            // This input ends up with three strings, one direct and two through the Y-connector,
            // which is the 3 that StringsCount reports.
            input.AddNewYConnector(yConnector);
            var tracker = new MPPTracker { ModuleCountPerString = 20 };
            tracker.AddNewInput(input);
            var inverter = new InverterConfigItem { Device = new Inverter { Brand = "Inv", Width = 800, Depth = 300 } };
            inverter.AddNewTracker(tracker);
            var cabinet = new LVCabinetConfigItem { Device = new LVCabinet { Brand = "Cab", Width = 1000, Depth = 500 } };
            cabinet.AddNewInverter(inverter, false);
            var first = new TransformerConfigItem { Device = new Transformer { Brand = "T", Width = 3000, Depth = 2000 } };
            first.AddNewLVCabinet(cabinet, false);

            var config = new SystemConfig();
            config.AddNewTransformer(first, false);
            // The clone gets fresh ids from UpdateIds, and DuplicationId links it back to the
            // first so the two count as alike.
            var second = (TransformerConfigItem)first.Clone();
            second.UpdateIds();
            second.DuplicationId = first.Id;
            config.AddNewTransformer(second, true);
            return config;
        }

        /// <summary>
        /// Inside this class the method's name hides the Drawing class, hence the full namespace
        /// below; the configuration is saved into the new drawing's database so that commands can
        /// load it.
        /// </summary>
        private static Document Drawing(SystemConfig config, string script = "")
        {
            var doc = Tests.Solar004.Drawing.Open(script);
            config.Save(doc.Database);
            return doc;
        }

        [Fact]
        public void ItemsAreAlikeThroughCopyLinksAndGoWithTheirChildren()
        {
            var config = Config();
            var (first, second) = (config.Transformers[0], config.Transformers[1]);
            var third = (TransformerConfigItem)second.Clone();
            third.UpdateIds();
            third.DuplicationId = second.Id;
            config.AddNewTransformer(third, true);
            var other = new TransformerConfigItem();
            config.AddNewTransformer(other, true);

            // Third copies second, which copies first, so likeness follows the chain of copy links
            // back to first; an item with no link is alike only to itself.
            Assert.Equal(new[] { first, second, third }, TransformerConfigItem.GetAlikeTransformers(third, config).OrderBy(t => t.Number));
            Assert.Equal(new[] { other }, TransformerConfigItem.GetAlikeTransformers(other, config));
            // A copy has the same tree under new ids; its cabinets are no copies of the first's.
            Assert.Equal(first.GetAllChildren().Select(c => c.GetType()), second.GetAllChildren().Select(c => c.GetType()));
            Assert.Empty(first.GetAllChildren().Select(c => c.Id).Intersect(second.GetAllChildren().Select(c => c.Id)));
            Assert.Single(LVCabinetConfigItem.GetAlikeLvCabinets(first.LVCabinets[0], config));
            // One direct string plus the Y-connector's two gives 3.
            Assert.Equal(3, first.StringsCount);

            // Taking a cabinet out takes all below it; the numbers close up.
            var cabinet = first.LVCabinets[0];
            var inverter = cabinet.Inverters[0];
            Assert.Same(inverter, SystemConfig.GetInverterForChild(inverter.Trackers[0].Inputs[0].Strings[0]));
            // Removing the cabinet also drops the inverter beneath it, so the inverter can no
            // longer be found.
            config.FindAndRemoveItem(cabinet);
            Assert.Null(config.FindDatabaseItem(inverter));
            config.FindAndRemoveItem(second);
            config.RebuildNumbers(false);
            // Once second is gone, first, third and other are renumbered 1 to 3, and third's
            // display name follows its new number.
            Assert.Equal(new[] { 1, 2, 3 }, config.Transformers.Select(t => t.Number));
            Assert.Equal("Transformer 2", third.DisplayName);
        }

        [Fact]
        public void DuplicatedTrackerCopiesHaveIdsOfTheirOwn()
        {
            var config = Config();
            var inverter = config.Transformers[0].LVCabinets[0].Inverters[0];
            // Duplicating the tracker adds a copy, with its whole subtree, under the same
            // inverter.
            config.DuplicateItem(inverter.Trackers[0]);

            var ids = config.GetAllItems().Select(i => i.Id).ToList();
            Assert.Equal(2, inverter.Trackers.Count);
            // Every item, including the copy's inputs, Y-connectors and strings, has its own id,
            // so removing an item touches only that copy.
            Assert.Equal(ids.Count, ids.Distinct().Count());
            // Taking out a copy's string leaves the original's.
            var copyString = inverter.Trackers[1].Inputs[0].YConnectors[0].Strings[0];
            config.FindAndRemoveItem(copyString);
            Assert.Equal(2, inverter.Trackers[0].Inputs[0].YConnectors[0].Strings.Count);
            Assert.Single(inverter.Trackers[1].Inputs[0].YConnectors[0].Strings);
        }

        [Fact]
        public void ConfigurationStaysWithTheDrawingAndRemovingErasesWhatIsPlaced()
        {
            // The script's single point answers one placement, so only the first transformer is
            // placed.
            var doc = Drawing(Config(), "0,0\n");
            using (doc.LockDocument())
            {
                SolarRooftop.DevicePlacer.PlaceTransformers(doc);
            }

            var config = SystemConfig.Load(doc.Database);
            var placed = config.Transformers[0];
            Assert.True(placed.IsPlacedToDrawing);
            Assert.False(config.Transformers[1].IsPlacedToDrawing);
            // Eight children sit below a transformer: cabinet, inverter, tracker, input, the
            // direct string, the Y-connector and its two strings; the string combiner box is not
            // counted.
            Assert.Equal(8, config.Transformers[1].GetAllChildren().Count);
            // Loading restores parent links, so the cabinet points at the loaded transformer.
            Assert.Same(config.Transformers[1], config.Transformers[1].LVCabinets[0].Parent);

            // The placed transformer and all its children are passed together so that every block
            // they placed is erased.
            SystemConfig.RemoveFromDatabase(placed.GetAllChildren().Prepend(placed).ToList(), doc.Database);
            Assert.False(placed.IsPlacedToDrawing);
            using var tr = doc.TransactionManager.StartTransaction();
            Assert.Empty(EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.ElectricalDevice, doc.Database, tr));
        }

        [Fact]
        public void ManualInsertsPlaceEachDeviceAtItsPointOnce()
        {
            var doc = Drawing(Config());
            var output = new StringWriter();
            // Each insert command takes one point per device of its kind, first transformer's tree
            // then second's; the repeated transformer insert finds nothing left to place and
            // reports it.
            var db = Layouts.Run(doc, string.Join("\n",
                "Prirador_InsertTransformers", "0,0", "10000,0",
                "Prirador_InsertLVCabinets", "0,5000", "10000,5000",
                "Prirador_InsertInverters", "0,8000", "10000,8000",
                "Prirador_InsertStringCombinerBoxes", "0,9000", "10000,9000",
                "Prirador_InsertYConnectors", "0,9500", "10000,9500",
                "Prirador_InsertTransformers", ""), output);

            Assert.Contains("INFO0.0: All transformers were placed already", output.ToString());
            var config = SystemConfig.Load(db);
            // Strings and trackers get no block; inputs are excused because what they place is
            // their string combiner box, which has its own handle.
            Assert.All(config.GetAllItems().Where(i => !(i is StringConfigItem || i is MPPTracker)), i => Assert.True(i.IsPlacedToDrawing || i is MPPInput));
            Assert.All(config.GetAllItems().OfType<MPPInput>(), i => Assert.NotNull(i.StringCombinerBoxHandle));
            using var tr = db.TransactionManager.StartTransaction();
            var devices = EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.ElectricalDevice, db, tr);
            // Five kinds of device, two of each: 10 blocks.
            Assert.Equal(10, devices.Count);
            var transformer = devices.Single(d => AcadAttributesWorker.GetValue(d.ObjectId, AttributeNames.OwnerId, tr) == config.Transformers[1].Id);
            Assert.Equal((new Point3d(10000, 0, 0), BlockNames.Transformer), (transformer.Position, transformer.Name));
            // This matches the 3000 by 2000 footprint centred on the position: 10000−1500=8500 and
            // 0−1000=−1000.
            Assert.Equal(new Point3d(8500, -1000, 0), transformer.GeometricExtents.MinPoint);
        }

        [Fact]
        public void AutomaticInsertsPlaceEachDeviceBesideTheOneItFeeds()
        {
            var config = Config();
            foreach (var cabinet in config.GetAllItems().OfType<LVCabinetConfigItem>())
            {
                // A second inverter, alike to the first, whose input has no string combiner box.
                var copy = (InverterConfigItem)cabinet.Inverters[0].Clone();
                copy.UpdateIds();
                copy.DuplicationId = cabinet.Inverters[0].Id;
                // Without a box, the copy's input places only its Y-connector, so each cabinet
                // gets 6 blocks and the drawing 12 rather than 14.
                copy.Trackers[0].Inputs[0].StringCombinerBox = null;
                cabinet.AddNewInverter(copy, false);
            }

            var doc = Drawing(config);
            var output = new StringWriter();
            // The first automatic inverter insert runs before any cabinet is placed, the second
            // after, and the last finds nothing left.
            var db = Layouts.Run(doc, string.Join("\n",
                "Prirador_InsertInvertersAuto",
                "Prirador_InsertLVCabinets", "0,10000", "30000,10000",
                "Prirador_InsertInvertersAuto", "Prirador_InsertStringCombinerBoxesAuto", "Prirador_InsertYConnectorsAutomatic",
                "Prirador_InsertInvertersAuto"), output);

            // Before the cabinets stand, the inverters have nothing to go beside.
            Assert.Contains(ErrorMessages.NoLVCabinet.Split("||")[1], output.ToString());
            Assert.Contains("All inverters were placed already", output.ToString());
            config = SystemConfig.Load(db);
            using var tr = db.TransactionManager.StartTransaction();
            // Handles are stored as hex strings; if a handle is not found, the null id is passed
            // on.
            BlockReference Block(string handle) => (BlockReference)tr.GetObject(db.TryGetObjectId(new Handle(System.Convert.ToInt64(handle, 16)), out var id) ? id : ObjectId.Null, OpenMode.ForRead);
            // Each cabinet 1000 wide, in one row: a metre, an inverter 800 wide, a metre, the other
            // inverter, a metre, a box 600 wide, a metre and a Y-connector without sizes, taken as
            // a metre wide; the other inverter's Y-connector after it.
            foreach (var (cabinet, x) in config.Transformers.Select(t => t.LVCabinets[0]).Zip(new[] { 0, 30000 }))
            {
                var inverter = cabinet.Inverters[0];
                var input = inverter.Trackers[0].Inputs[0];
                // Cabinet half-width 500, a 1000 gap, then half of 800: x+500+1000+400 = x+1900.
                Assert.True(Block(inverter.PlacedHandle).Position == new Point3d(x + 1900, 10000, 0));
                // The second inverter spans x+3300 to x+4100; a gap and half the 600 box give
                // x+4100+1000+300 = x+5400.
                Assert.True(Block(input.StringCombinerBoxHandle).Position == new Point3d(x + 5400, 10000, 0));
                // The box ends at x+5700; a gap and half a metre-wide Y-connector give x+7200.
                Assert.True(Block(input.YConnectors[0].PlacedHandle).Position == new Point3d(x + 7200, 10000, 0));
                // The first Y-connector ends at x+7700; a gap and half a metre give x+9200.
                Assert.True(Block(cabinet.Inverters[1].Trackers[0].Inputs[0].YConnectors[0].PlacedHandle).Position == new Point3d(x + 9200, 10000, 0));
            }

            var blocks = EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.ElectricalDevice, db, tr).Select(b => b.GeometricExtents).ToList();
            Assert.Equal(12, blocks.Count);
            // Every pair of extents is tested with strict comparisons, so blocks that only touch
            // at an edge still pass.
            Assert.Empty(blocks.SelectMany((a, i) => blocks.Skip(i + 1).Where(b => a.MinPoint.X < b.MaxPoint.X && b.MinPoint.X < a.MaxPoint.X && a.MinPoint.Y < b.MaxPoint.Y && b.MinPoint.Y < a.MaxPoint.Y)));
        }

        [Fact]
        public void SystemConfigTabIsShownWithItsInsertsAsTheDrawingNeedsThem()
        {
            Layouts.Run(Drawing(Config()), "Prirador_SystemConfigTab\n");
            // The command switches the ribbon to the system configuration tab.
            Assert.Equal(RibbonTabIds.SystemConfig, ComponentManager.Ribbon.ActiveTab.Id);
            ComponentManager.Ribbon.ActiveTab = RibbonMain.Tab;
            var buttons = RibbonSystemConfig.Tab.Panels.SelectMany(p => p.Source.Items).ToList();
            // With a saved configuration in the drawing, inserting transformers and starting a new
            // configuration are both enabled.
            Assert.True(buttons.Single(b => b.Id == CommandNames.InsertTransformers).IsEnabled);
            Assert.True(buttons.Single(b => b.Id == CommandNames.NewSystemConfig).IsEnabled);
        }
    }
}
