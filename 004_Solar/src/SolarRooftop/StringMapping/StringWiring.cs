using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.Selectors;
using SolarRooftop.Ribbon;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// Wires the strings of the system configuration onto modules, the work of the ground and
    /// the rooftop mapping workers: module places of racks on the ground, module instances on a
    /// roof. The modules go in wiring order: layout boundary after boundary, each in the lines
    /// the string mapping settings give along its compass.
    /// </summary>
    internal static class StringWiring
    {
        /// <summary>
        /// The modules the user picks one by one, for the current string, when its tracker allows
        /// that many.
        /// </summary>
        public static Task ExecuteManual(bool ground)
        {
            var doc = AcadUtility.ActiveDocument;
            var db = doc.Database;
            var current = StringPlacementSettings.GetCurrentString();
            List<Place> picked;
            if (ground)
            {
                GroundSelectionRes result;
                using (var selector = new RacksSelector(doc))
                {
                    result = selector.SelectRacksOrModules(new List<RackModule>(), true);
                }

                if (result == null || result.Modules.Count == 0 || !CheckFree(MappedInstancesChecker.CheckMappedModules(result.Modules, db)))
                {
                    return Task.CompletedTask;
                }

                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var places = GetPlaces(db, tr, true).ToDictionary(p => p.Key);
                    picked = result.Modules.Select(m => places[m.UniqueKey()]).ToList();
                }
            }
            else
            {
                var ids = AcadUtility.SelectSolarObjects(doc, Prompts.SelectRacksOrModules, new[] { typeof(BlockReference) }, SolarEntityType.SolarModule);
                if (ids == null || ids.Length == 0 || !CheckFree(MappedInstancesChecker.CheckMappedModules(ids.ToList(), db)))
                {
                    return Task.CompletedTask;
                }

                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var places = GetPlaces(db, tr, false);
                    picked = ids.Select(id => places.Single(p => p.Id == id)).ToList();
                }
            }

            if (!current.FitsModuleCount(picked.Count))
            {
                Logger.Error(ErrorMessages.InvalidModulesCountMPP(current.Tracker ?? new MPPTracker()));
                return Task.CompletedTask;
            }

            Wire(doc, current, picked);
            RibbonMappingStringTab.MoveToNextAvailString();
            return Task.CompletedTask;
        }

        /// <summary>
        /// From the module the user picks on, as many free modules as the current string takes.
        /// </summary>
        public static Task ExecuteSemiAuto(bool ground)
        {
            var doc = AcadUtility.ActiveDocument;
            var db = doc.Database;
            var current = StringPlacementSettings.GetCurrentString();
            var pick = doc.Editor.GetNestedEntity(new PromptNestedEntityOptions(Prompts.SelectStartModule));
            if (pick.Status != PromptStatus.OK)
            {
                return Task.CompletedTask;
            }

            List<Place> free;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                free = GetFreePlaces(db, tr, ground);
            }

            var start = free.FindIndex(p => p.Id == pick.ObjectId);
            var count = current.GetModuleCount();
            if (start < 0)
            {
                Logger.Error(ErrorMessages.NoSelection);
            }
            else if (count == 0 || start + count > free.Count)
            {
                Logger.Error(ErrorMessages.InvalidModulesCountMPP(current.Tracker ?? new MPPTracker()));
            }
            else
            {
                Wire(doc, current, free.GetRange(start, count));
                RibbonMappingStringTab.MoveToNextAvailString();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Every free string, in the configuration's order, onto the free modules in wiring
        /// order, as long as modules are left for it.
        /// </summary>
        public static Task ExecuteAuto(bool ground)
        {
            var doc = AcadUtility.ActiveDocument;
            var db = doc.Database;
            List<Place> free;
            List<RibbonStringInfo> strings;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                free = GetFreePlaces(db, tr, ground);
                strings = RibbonStringInfo.GetAll(SystemConfig.Load(db, tr)).Where(s => !StringPlacementSettings.GetIsUsedOnDrawing(s, true)).ToList();
            }

            var next = 0;
            foreach (var stringInfo in strings)
            {
                var count = stringInfo.GetModuleCount();
                if (count == 0)
                {
                    Logger.Error(ErrorMessages.InvalidModulesCountMPP(stringInfo.Tracker ?? new MPPTracker()));
                    break;
                }

                if (next + count > free.Count)
                {
                    break;
                }

                Wire(doc, stringInfo, free.GetRange(next, count));
                next += count;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The free modules of the drawing in wiring order.
        /// </summary>
        public static List<Place> GetFreePlaces(Database db, Transaction tr, bool ground)
        {
            var mapped = new HashSet<string>(MappingString.GetFromDrawing(db, tr).SelectMany(m => m.ModuleInstanceIds.Concat(m.RackModules.Select(r => r.UniqueKey()))));
            var settings = DrawingSettingsManager.CurrentDrawingSettings.StringMappingSettings;
            var places = GetPlaces(db, tr, ground).Where(p => !mapped.Contains(p.Key)).ToList();
            return LayoutBoundary.GetBoundaries(db, tr)
                .SelectMany(b => Order(places.Where(p => p.BoundaryId == b.Id).ToList(), Compass.GetAngleFromBoundary(db, tr, b), settings))
                .ToList();
        }

        /// <summary>
        /// Lines are rows, or with a vertical connection columns, the modules whose centres lie
        /// within the tolerance of a line's first one, in the frame of a compass turned by angle.
        /// Rows run from the top down, or up from the bottom, each from the left; columns run from
        /// the left, each down from the top or up from the bottom. With snake wiring every other
        /// line runs back.
        /// </summary>
        public static List<Place> Order(List<Place> places, double angle, StringMappingSettings settings)
        {
            var vertical = settings.Connection == StringMappingConnection.Vertical;
            var up = settings.Direction == DirectionStringMapping.Up;
            var located = places.Select(p => (Place: p, At: p.Center.RotateAtZ(-angle))).ToList();
            double Across((Place Place, Point3d At) p) => vertical ? p.At.X : up ? p.At.Y : -p.At.Y;
            double Along((Place Place, Point3d At) p) => vertical ? (up ? p.At.Y : -p.At.Y) : p.At.X;
            var remaining = located.OrderBy(Across).ToList();
            var ordered = new List<Place>();
            var reverse = false;
            while (remaining.Count > 0)
            {
                var first = remaining[0];
                var line = remaining.Where(p => Across(p) - Across(first) < first.Place.Tolerance).OrderBy(Along).ToList();
                ordered.AddRange((reverse ? Enumerable.Reverse(line) : line).Select(p => p.Place));
                remaining = remaining.Except(line).ToList();
                reverse = settings.WiringType == StringMappingMode.Snake && !reverse;
            }

            return ordered;
        }

        /// <summary>
        /// The string's mapping string goes through the places, in the next colour; the string is
        /// marked placed on the drawing with its count of modules.
        /// </summary>
        public static MappingString Wire(Document doc, RibbonStringInfo stringInfo, List<Place> places)
        {
            var db = doc.Database;
            MappingString mapping;
            using (doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var colorIndex = (short)(MappingString.GetFromDrawing(db, tr).Count % 254 + 1);
                mapping = MappingString.Create(stringInfo.Id, places.Select(p => p.Center).ToList(),
                    places.Where(p => p.RackModule == null).Select(p => p.Key).ToList(), places.Select(p => p.RackModule).Where(m => m != null).ToList(), colorIndex, db, tr);
                var config = SystemConfig.Load(db, tr);
                if (config.FindDatabaseItem(stringInfo.String) is StringConfigItem item)
                {
                    item.PlacedHandle = tr.GetObject(mapping.ObjectId, OpenMode.ForRead).Handle.ToString();
                    item.ModuleCount = places.Count;
                    config.Save(db, tr);
                }

                tr.Commit();
            }

            if (StringPlacementSettings.HighlightMapping)
            {
                StringMappingHighlighter.Highlight(doc, true);
            }

            return mapping;
        }

        /// <summary>
        /// The modules of the drawing a string can go onto, mapped or not.
        /// </summary>
        private static List<Place> GetPlaces(Database db, Transaction tr, bool ground)
        {
            if (ground)
            {
                return RackInstance.GetFromDrawing(db, tr, true)
                    .SelectMany(r => r.Modules.Select(m => new Place(r.GetModuleCenter(m, tr), r.GetModuleId(m, tr), null, m, r.SolarBoundaryOwnerId, 0.4 * Math.Min(r.Rack.ModuleWidth, r.Rack.ModuleLength))))
                    .ToList();
            }

            return ModuleInstance.GetFromDrawing(db, tr, true)
                .Select(m => (Module: m, Box: ((Entity)tr.GetObject(m.ObjectId, OpenMode.ForRead)).GetGeometricExtents()))
                .Select(m => new Place(m.Module.GetCenter(tr), m.Module.ObjectId, m.Module.InstanceId, null, m.Module.SolarBoundaryOwnerId, 0.4 * Math.Min(m.Box.MaxPoint.X - m.Box.MinPoint.X, m.Box.MaxPoint.Y - m.Box.MinPoint.Y)))
                .ToList();
        }

        /// <summary>
        /// Tells of modules that are in a string already; true when there are none.
        /// </summary>
        private static bool CheckFree(bool free)
        {
            if (!free)
            {
                Logger.Error(ErrorMessages.NoSelection);
            }

            return free;
        }

        /// <summary>
        /// A module a string can go onto: its centre, its entity, its instance id on a roof or its
        /// place on a rack, its boundary, and the tolerance of its line.
        /// </summary>
        internal class Place
        {
            public Place(Point3d center, ObjectId id, string instanceId, RackModule rackModule, string boundaryId, double tolerance)
            {
                Center = center;
                Id = id;
                InstanceId = instanceId;
                RackModule = rackModule;
                BoundaryId = boundaryId;
                Tolerance = tolerance;
            }

            public Point3d Center { get; }

            public ObjectId Id { get; }

            public string InstanceId { get; }

            public RackModule RackModule { get; }

            public string BoundaryId { get; }

            public double Tolerance { get; }

            public string Key => RackModule?.UniqueKey() ?? InstanceId;
        }
    }
}
