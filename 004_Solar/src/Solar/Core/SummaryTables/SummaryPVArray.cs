/*
 * Builds the PV arrays of the summary table from the drawing. Racks, modules, mapping strings and
 * the configuration are read once. Each layout boundary then gets one modules item per rack and
 * per loose module inside it, and one AC item per inverter tracker whose strings are mapped there.
 * AC items read the first modules item, so they are added last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core.SummaryTables
{
    /// <summary>
    /// A PV array of the summary: a layout boundary, numbered in the drawing's order, with the
    /// racks and modules that stand in it and the trackers of the inverters its strings are wired
    /// to. Modules face away from their rows' backs: south of a compass at 0°, which is an
    /// azimuth of 180° clockwise from north; east and west modules face a quarter turn round.
    /// </summary>
    public class SummaryPVArray
    {
        public string PVArrayName { get; set; }

        public ModuleOrientation ModuleOrientation { get; set; } = ModuleOrientation.Landscape;

        public List<SummaryInfoItem> Items { get; } = new List<SummaryInfoItem>();

        public static List<SummaryPVArray> GetFromDrawing(Database db, Transaction tr)
        {
            var racks = RackInstance.GetFromDrawing(db, tr, true);
            var modules = ModuleInstance.GetFromDrawing(db, tr, true);
            var mappings = MappingString.GetFromDrawing(db, tr);
            var config = SystemConfig.Load(db, tr);
            var arrays = new List<SummaryPVArray>();
            foreach (var boundary in LayoutBoundary.GetBoundaries(db, tr))
            {
                // Arrays are numbered from 1 in the order boundaries come, e.g. the third gives
                // "PV Array 3".
                var array = new SummaryPVArray { PVArrayName = "PV Array " + (arrays.Count + 1).ToString(CultureInfo.InvariantCulture) };
                var angle = Compass.GetAngleFromBoundary(db, tr, boundary);
                var azimuthType = Compass.GetAzimuthType(db, tr, boundary);
                // A rack belongs to the array when its boundary owner id is this boundary's id;
                // its azimuth uses the undefined solution, which faces south.
                foreach (var rack in racks.Where(r => r.SolarBoundaryOwnerId == boundary.Id))
                {
                    var reference = (Entity)tr.GetObject(rack.ObjectId, OpenMode.ForRead);
                    array.Items.Add(new SummaryModulesInfoItem
                    {
                        Module = rack.Rack.Module, Rack = rack.Rack, RackInstance = rack, ModuleCount = rack.Modules.Count, OmittedModulesCount = rack.OmittedModules.Count,
                        ModuleColor = reference.GetColor(tr), LayerNameModule = reference.Layer, NominalTilt = rack.Rack.Angle, TiltExact = rack.Pitch,
                        NominalAzimuth = Azimuth(angle, SolutionType.Undefined), AzimuthExact = Azimuth(angle, SolutionType.Undefined), AzimuthType = azimuthType,
                    });
                }

                foreach (var module in modules.Where(m => m.SolarBoundaryOwnerId == boundary.Id))
                {
                    var reference = (Entity)tr.GetObject(module.ObjectId, OpenMode.ForRead);
                    // A missing solution counts as Undefined and a missing angle as 0; the tilt is
                    // taken as an absolute value, so -25 and 25 both give 25.
                    var solution = Enum.Parse<SolutionType>(AcadAttributesWorker.GetValue(module.ObjectId, ESolarAttrKeys.SolutionType, tr) ?? nameof(SolutionType.Undefined));
                    var tilt = Math.Abs(double.Parse(AcadAttributesWorker.GetValue(module.ObjectId, ESolarAttrKeys.Angle, tr) ?? "0", CultureInfo.InvariantCulture));
                    array.Items.Add(new SummaryModulesInfoItem
                    {
                        Module = module.GetModule(tr), ModuleCount = 1, ModuleColor = reference.GetColor(tr), LayerNameModule = reference.Layer,
                        NominalTilt = tilt, TiltExact = tilt, NominalAzimuth = Azimuth(angle, solution), AzimuthExact = Azimuth(angle, solution), AzimuthType = azimuthType,
                    });
                }

                // A mapping is in the array if one of its modules, or the rack of one of its rack
                // modules, lies in this boundary; a mapping that reaches two boundaries counts in
                // both.
                var inArray = mappings.Where(m => m.ModuleInstanceIds.Any(id => modules.Any(i => i.InstanceId == id && i.SolarBoundaryOwnerId == boundary.Id))
                    || m.RackModules.Any(p => racks.Any(r => r.InstanceId == p.RackInstanceId && r.SolarBoundaryOwnerId == boundary.Id))).ToList();
                // Inverters are listed over the whole configuration, so InverterNumber is the
                // place in that list, not in this array.
                var inverters = config.GetAllItems().OfType<InverterConfigItem>().ToList();
                foreach (var inverter in inverters)
                {
                    foreach (var tracker in inverter.Trackers)
                    {
                        // A tracker string counts when a mapping of this array has its id; a
                        // tracker with none gives no AC item.
                        var strings = tracker.GetAllChildren().OfType<StringConfigItem>().Where(s => inArray.Any(m => m.Id == s.Id)).ToList();
                        if (strings.Count == 0)
                        {
                            continue;
                        }

                        // Module count times the first modules item's power over 1000, e.g. 3
                        // strings of 20 modules at 400 give 60 × 400 / 1000 = 24; with no modules
                        // item the result is 0.
                        var power = strings.Sum(s => s.ModuleCount) * (array.Items.OfType<SummaryModulesInfoItem>().FirstOrDefault()?.Module?.Power ?? 0) / 1000;
                        // The transformer is the item two levels above the tracker's inverter,
                        // taken only if it is a TransformerConfigItem; modules per string come
                        // from the first string.
                        array.Items.Add(new SummaryACInfoItem
                        {
                            PVArrayName = array.PVArrayName, InverterNumber = inverters.IndexOf(inverter) + 1, Inverter = inverter.Device?.Brand + " " + inverter.Device?.Type,
                            Transformer = (SystemConfig.GetInverterForChild(tracker)?.Parent?.Parent as TransformerConfigItem)?.Device,
                            MPPT = tracker.Number, StringAmount = strings.Count, ModulesPerString = strings[0].ModuleCount, AC = inverter.Device?.Power ?? 0, DC = power,
                            MPPTOrientation = array.Items.OfType<SummaryModulesInfoItem>().FirstOrDefault() is { } first ? first.NominalTilt + "°/" + first.NominalAzimuth + "°" : "",
                        });
                    }
                }

                arrays.Add(array);
            }

            return arrays;
        }

        /// <summary>
        /// The azimuth, clockwise from north, that modules of a compass turned by angle face.
        /// </summary>
        private static double Azimuth(double angle, SolutionType solution)
        {
            // South or undefined faces 180, east 90 and west 270, and the angle is then taken off.
            // Because C# % keeps the sign, a negative result gets 360 added, e.g. angle 30 gives
            // 150 and angle 200 gives -20 + 360 = 340.
            var facing = solution == SolutionType.East ? 90 : solution == SolutionType.West ? 270 : 180;
            var azimuth = (facing - angle) % 360;
            return Math.Round(azimuth < 0 ? azimuth + 360 : azimuth, 9);
        }
    }
}
