/*
 * Tests string mapping on rooftop and ground layouts: the ribbon tab with its current string,
 * manual, semi-automatic and automatic wiring, module colouring, interconnection changes,
 * highlighting and relabelling. Most tests start from a built layout with a saved string
 * configuration, run command scripts through Layouts.Run, and read the returned database in a new
 * transaction. RibbonMappingStringTab.CurrentString is static and moves on as strings are placed,
 * so tests reset it by command or with MoveToFirstString before they depend on its label. Where a
 * test runs several commands on the same result, it saves the database and reopens the file so
 * that each run starts from the same stored drawing.
 */
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using Solar.Standalone.Exceptions;
using SolarRooftop;
using SolarRooftop.Ribbon;
using SolarRooftop.StringMapping;
using Xunit;

namespace Tests.Solar004
{
    public class StringMappingTests
    {
        /// <summary>
        /// Builds the non east-west roof layout and stores the string configuration in its
        /// database, which the mapping commands need.
        /// </summary>
        private static Document Roof()
        {
            var doc = Layouts.Roof(false, out _);
            Layouts.Strings().Save(doc.Database);
            return doc;
        }

        /// <summary>
        /// Handles are joined with newlines so that each one answers a single pick of a scripted
        /// selection prompt.
        /// </summary>
        private static string Handles(Document doc, System.Collections.Generic.IEnumerable<ObjectId> ids)
        {
            return string.Join("\n", ids.Select(id => Layouts.Handle(doc, id)));
        }

        [Fact]
        public void TabListsTheStringsAndMovesToTheFreeOnes()
        {
            var doc = Roof();
            // The tab command activates the string mapping ribbon tab, and the second command
            // moves the current string to the last free one.
            Layouts.Run(doc, "Prirador_StringMappingTab\nPrirador_MappingStringLast\n");
            Assert.Equal(RibbonMappingStringTab.Tab, Autodesk.Windows.ComponentManager.Ribbon.ActiveTab);
            // The active ribbon tab is set back to the main tab so the shared ribbon does not stay
            // on the string tab.
            Autodesk.Windows.ComponentManager.Ribbon.ActiveTab = RibbonMain.Tab;
            Assert.Equal("1.1.2.1.1.2", RibbonMappingStringTab.CurrentString.Label);
            // Resetting takes the current string back to the first label.
            Layouts.Run(doc, "Prirador_MappingStringReset\n");
            Assert.Equal("1.1.1.1.1.1", RibbonMappingStringTab.CurrentString.Label);
        }

        [Fact]
        public void ManualWiringMapsThePickedModulesAndRefusesAUsedStringOrAWrongCount()
        {
            var doc = Roof();
            // The reset ensures the manual wiring starts at the first string whatever earlier
            // tests left in the static current string.
            Layouts.Run(doc, "Prirador_MappingStringReset\n");
            string picks, three;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                picks = Handles(doc, ModuleInstance.GetFromDrawing(doc.Database, tr, true).Take(10).Select(m => m.ObjectId));
                three = Handles(doc, ModuleInstance.GetFromDrawing(doc.Database, tr, true).Take(3).Select(m => m.ObjectId));
            }

            // The string's tracker takes 10 modules a string.
            var refused = new StringWriter();
            // Three picked modules fall short of the 10 a string needs, so the command refuses
            // them and writes no mapping.
            var unwired = Layouts.Run(doc, $"Prirador_MappingStringManual\n{three}\n\n", refused);
            Assert.Contains("Set Modules count per String : 10", refused.ToString());
            using (var tr = unwired.TransactionManager.StartTransaction())
            {
                Assert.Empty(MappingString.GetFromDrawing(unwired, tr));
            }

            var first = new StringWriter();
            var db = Layouts.Run(doc, $"Prirador_MappingStringManual\n{picks}\n\n", first);
            // After a successful placement the current string moves on to the next label.
            Assert.Equal("1.1.1.1.1.2", RibbonMappingStringTab.CurrentString.Label);
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var mapping = Assert.Single(MappingString.GetFromDrawing(db, tr));
                Assert.Equal(10, mapping.ModuleInstanceIds.Count);
                // The first string item in the stored configuration is marked as placed, and one
                // polarity polyline is drawn for it.
                Assert.True(SystemConfig.Load(db, tr).GetAllItems().OfType<StringConfigItem>().First().IsPlacedToDrawing);
                Assert.Single(EntitySelector.GetSolarEntitiesByType<Autodesk.AutoCAD.DatabaseServices.Polyline>(SolarEntityType.Polarity, db, tr));
            }

            // The current string is taken back to the first one, which the saved file already
            // uses, so the same picks must be refused.
            RibbonMappingStringTab.MoveToFirstString();
            var output = new StringWriter();
            Layouts.Run(Drawing.Open(file: Save(db)), $"Prirador_MappingStringManual\n{picks}\n\n", output);
            Assert.Contains("The current string is already used on the drawing.", output.ToString());
        }

        [Fact]
        public void SemiAutomaticAndAutomaticWiringFollowTheRows()
        {
            var doc = Layouts.Ground(out _, out _);
            Layouts.Strings().Save(doc.Database);
            RackInstance rack;
            ObjectId start;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                rack = RackInstance.GetFromDrawing(doc.Database, tr, true)[0];
                // Row 1, column 5 of the first rack is the start module picked for the
                // semi-automatic string.
                start = rack.GetModuleId(new RackModule { RackInstanceId = rack.InstanceId, Row = 1, Column = 5 }, tr);
            }

            // The semi-automatic string starts at the picked module, and the automatic command
            // then wires the remaining strings.
            var db = Layouts.Run(doc, $"Prirador_MappingStringReset\nPrirador_MappingStringSemiAuto\n{Layouts.Handle(doc, start)}\nPrirador_MappingStringAuto\n");

            using var reading = db.TransactionManager.StartTransaction();
            var mappings = MappingString.GetFromDrawing(db, reading);
            Assert.Equal(5, mappings.Count);
            Assert.All(mappings, m => Assert.Equal(10, m.RackModules.Count));
            // Five strings of 10 modules cover 50 distinct modules, so no module is wired twice.
            Assert.Equal(50, mappings.SelectMany(m => m.RackModules).Select(r => r.UniqueKey()).Distinct().Count());
            // From the picked module on along the back row of modules, and on into the next rack.
            Assert.Equal((rack.InstanceId, 1, 5), (mappings[0].RackModules[0].RackInstanceId, mappings[0].RackModules[0].Row, mappings[0].RackModules[0].Column));
            // With 10 columns in the row, the first string takes columns 5 to 9 and then 0 to 4 of
            // the next rack, so its tenth module lies outside the first rack.
            Assert.Equal(Enumerable.Range(5, 5).Concat(Enumerable.Range(0, 5)), mappings[0].RackModules.Select(r => r.Column));
            Assert.NotEqual(rack.InstanceId, mappings[0].RackModules[9].RackInstanceId);
            // The automatic strings start with the back row's first modules.
            Assert.Equal(Enumerable.Range(0, 5), mappings[1].RackModules.Take(5).Select(r => r.Column));
        }

        [Fact]
        public void ColoursFollowInverterBoxOrStringUntilErased()
        {
            var doc = Roof();
            // Colouring by inverter gives strings on the same inverter the same colour index.
            var db = Layouts.Run(doc, "Prirador_MappingStringReset\nPrirador_MappingStringAuto\nPrirador_ColorModuleByInverter\n");
            short[] Colours(Database d)
            {
                using var tr = d.TransactionManager.StartTransaction();
                return MappingString.GetFromDrawing(d, tr).Select(m => ((Entity)tr.GetObject(ModuleInstance.GetFromDrawing(d, tr, true).First(i => i.InstanceId == m.ModuleInstanceIds[0]).ObjectId, OpenMode.ForRead)).Color.ColorIndex).ToArray();
            }

            // The first three strings share index 1 and the last two index 2.
            Assert.Equal(new short[] { 1, 1, 1, 2, 2 }, Colours(db));
            // Each colouring below starts from this saved file, so no result depends on an earlier
            // colouring.
            var file = Save(db);
            // Colouring by string gives each of the five strings its own index, 1 to 5.
            Assert.Equal(new short[] { 1, 2, 3, 4, 5 }, Colours(Layouts.Run(Drawing.Open(file: file), "Prirador_ColorModuleByString\n")));
            Assert.Equal(new short[] { 1, 1, 1, 2, 2 }, Colours(Layouts.Run(Drawing.Open(file: file), "Prirador_ColorModuleByStringCombinerBox\n")));
            // Erasing the colouring returns every module to ByLayer.
            var erased = Layouts.Run(Drawing.Open(file: file), "Prirador_EraseColorization\n");
            using var reading = erased.TransactionManager.StartTransaction();
            Assert.All(ModuleInstance.GetFromDrawing(erased, reading, true), m => Assert.True(((Entity)reading.GetObject(m.ObjectId, OpenMode.ForRead)).Color.IsByLayer));
        }

        [Fact]
        public void InterconnectSwapsOnRoofsAndIsRefusedOnTheGround()
        {
            var doc = Roof();
            var db = Layouts.Run(doc, "Prirador_MappingStringReset\nPrirador_MappingStringAuto\n");
            string handle;
            double before;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var mapping = MappingString.GetFromDrawing(db, tr)[0];
                // Automatic wiring on the roof gives Bottom interconnection, and the first
                // polarity polyline's second point Y is kept for comparison.
                Assert.Equal(InterconnectionArrayType.Bottom, mapping.Interconnection);
                handle = Layouts.Handle(db, mapping.ObjectId);
                before = EntitySelector.GetSolarEntitiesByType<Autodesk.AutoCAD.DatabaseServices.Polyline>(SolarEntityType.Polarity, db, tr)[0].GetPoint3dAt(1).Y;
            }

            // The command takes the mapping's handle, and a blank line ends the selection.
            var swapped = Layouts.Run(Drawing.Open(file: Save(db)), $"Prirador_ChangeInterconnect\n{handle}\n\n");
            using (var tr = swapped.TransactionManager.StartTransaction())
            {
                var mapping = MappingString.GetFromDrawing(swapped, tr)[0];
                Assert.Equal(InterconnectionArrayType.Top, mapping.Interconnection);
                var polarity = EntitySelector.GetSolarEntitiesByType<Autodesk.AutoCAD.DatabaseServices.Polyline>(SolarEntityType.Polarity, swapped, tr).Single(p => AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.OwnerId, tr) == mapping.Id);
                // After the swap to Top, the string's own polarity, found by its owner id, must
                // have its second point higher in Y than before.
                Assert.True(polarity.GetPoint3dAt(1).Y > before);
            }

            var ground = Layouts.Ground(out _, out _);
            Layouts.Strings().Save(ground.Database);
            var groundDb = Layouts.Run(ground, "Prirador_MappingStringReset\nPrirador_MappingStringAuto\n");
            string groundHandle;
            using (var tr = groundDb.TransactionManager.StartTransaction())
            {
                groundHandle = Layouts.Handle(groundDb, MappingString.GetFromDrawing(groundDb, tr)[0].ObjectId);
            }

            var output = new StringWriter();
            // On the ground layout the same command is refused, with a message that it works only
            // on rooftops.
            Layouts.Run(Drawing.Open(file: Save(groundDb)), $"Prirador_ChangeInterconnect\n{groundHandle}\n\n", output);
            Assert.Contains("Interconnection is available only for rooftop", output.ToString());
        }

        [Fact]
        public void StringWindowsWorkHighlightsLabelsAndColoursStrings()
        {
            var doc = Roof();
            var db = Layouts.Run(doc, "Prirador_MappingStringReset\nPrirador_MappingStringAuto\n");
            doc = Drawing.Open(file: Save(db));

            // Highlighting is toggled on and then off, and IsHighlighted must follow each call.
            StringMappingHighlighter.Highlight(doc, true);
            Assert.True(StringMappingHighlighter.IsHighlighted(doc));
            StringMappingHighlighter.Highlight(doc, false, null, null);
            Assert.False(StringMappingHighlighter.IsHighlighted(doc));

            // CheckWiringGroups must pass before Relabel, which uses "." as the separator and
            // gives the labels A.1 to A.3.
            new ReLabelStings(doc).CheckWiringGroups();
            new ReLabelStings(doc).Relabel(".");
            // The colouring runs inside a CommandRunner, which supplies the progress object that
            // Execute needs.
            new CommandRunner(p => ModuleColorizatorForStringPlan.Create(doc).Execute(ColorizationMode.OnStrings, ColorizationType.ByInverter, p)).Execute();
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var labels = EntitySelector.GetSolarEntitiesByType<DBText>(SolarEntityType.StringLabel, doc.Database, tr).Select(t => t.TextString);
                Assert.Equal(new[] { "A.1", "A.2", "A.3" }, labels);
                // With the OnStrings mode the colour indexes land on the string entities
                // themselves and repeat the inverter grouping 1, 1, 1, 2, 2.
                Assert.Equal(new short[] { 1, 1, 1, 2, 2 }, MappingString.GetFromDrawing(doc.Database, tr).Select(m => ((Entity)tr.GetObject(m.ObjectId, OpenMode.ForRead)).Color.ColorIndex));
            }

            // Without wiring groups the relabel window does not open.
            Assert.Throws<UserException>(() => new ReLabelStings(Drawing.Open()).CheckWiringGroups());
        }

        /// <summary>
        /// Saves to a new random temp path and returns it so that a test can reopen the same state
        /// more than once.
        /// </summary>
        private static string Save(Database db)
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            db.SaveAs(file);
            return file;
        }
    }
}
