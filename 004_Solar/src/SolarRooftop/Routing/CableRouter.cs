using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using NetTopologySuite.Geometries;
using Solar.Core;
using Solar.Standalone.Classes;
using Solar.Standalone.Geometry;

namespace SolarRooftop.Routing
{
    /// <summary>
    /// Routes the DC cables of the drawing, the work of the routing window. Each wired string has
    /// a plus cable from its first module and a minus cable from its last to the device it feeds
    /// (its Y-connector, else its input's string combiner box, else its inverter), and each placed
    /// Y-connector and box a pair on to the next. A cable runs from its start to the nearest point
    /// of the tray network, along the network's shortest way, and from the point nearest its end
    /// to the end. The network is the drawing's tray paths and trench main lines, joined where
    /// they cross or come close at another height. A start farther from the network than the
    /// distance to tray is reported and not routed; with manual tray allocation a pinned item
    /// reaches the network on its own path only. Routing again replaces the routes.
    /// </summary>
    public class CableRouter
    {
        private readonly Document _doc;
        private readonly DCCalcSettings _settings;

        /// <param name="settings">read in drawing units</param>
        public CableRouter(Document doc, DCCalcSettings settings)
        {
            _doc = doc;
            _settings = settings;
        }

        /// <summary>
        /// The routes made; false when something could not be routed, which is told.
        /// </summary>
        public bool Route(out List<CableRouting> routings)
        {
            routings = new List<CableRouting>();
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (var old in CableRouting.GetFromDrawing(db, tr))
                {
                    old.RemoveFromDrawing();
                }

                var paths = CableTrayPath.GetFromDrawing(db, tr).Select(p => (Handle: p.GetEntity(tr).Handle.ToString(), Line: p.GetEntity(tr).ToNetTopo(true)))
                    .Concat(Trench.GetFromDrawing(db, tr).Select(t => (Handle: t.GetMainEntity(tr).Handle.ToString(), Line: t.GetMainEntity(tr).ToNetTopo(true))))
                    .ToList();
                if (paths.Count == 0)
                {
                    Logger.Error(ErrorMessages.NoCableTrayPathsTrenchesDetected);
                    return false;
                }

                var network = paths.Select(p => p.Line).ToList();
                network.AddRange(new LineString3DSnapper().Snap(network));
                var complete = true;
                foreach (var (from, to, type, module, count, strings) in GetConnections(db, tr))
                {
                    var pinned = _settings.IsAutomaticTrayDetection ? null : _settings.ManualAllocations.FirstOrDefault(a => a.ItemId == from.Item.Id);
                    var starts = pinned == null ? network : paths.Where(p => p.Handle == pinned.TrayPathHandle).Select(p => p.Line).ToList();
                    var legs = new[] { (Polarity.PolarityType.Plus, from.Plus), (Polarity.PolarityType.Minus, from.Minus) };
                    if (legs.Any(l => Nearest(l.Item2, starts).Distance > _settings.MaxDistanceToTray))
                    {
                        complete = false;
                        Logger.Error(ErrorMessages.NotAllStringsInTray);
                        continue;
                    }

                    var ways = legs.Select(l => (Polarity: l.Item1, Way: FindWay(l.Item2, to, network, starts))).ToList();
                    if (ways.Any(w => w.Way == null))
                    {
                        complete = false;
                        Logger.Error(ErrorMessages.CableRoutingsInvalidCableTray);
                        continue;
                    }

                    // One cable for both legs, sized on the loop of the two.
                    var loop = ways.Sum(w => Enumerable.Range(1, w.Way.Count - 1).Sum(i => w.Way[i].DistanceTo(w.Way[i - 1])));
                    var cable = ChooseCable(loop, module, count, strings, type);
                    foreach (var (polarity, way) in ways)
                    {
                        routings.Add(CableRouting.Create(way, polarity, from.Item.Id, type, cable, db, tr));
                    }
                }

                tr.Commit();
                return complete;
            }
        }

        /// <summary>
        /// The smallest cable of the settings, of their units, whose voltage drop over the loop
        /// length stays within the limit of the step, at the cable temperature; the largest when
        /// none does. The current is the strings' Impp, the voltage a string's modules' Vmpp.
        /// </summary>
        private Cable ChooseCable(double length, Module module, int modules, int strings, CableRoutingType type)
        {
            var cables = _settings.Cables.Where(c => c.IsImperial == _settings.UseImperial && c.CrossSection > 0).OrderBy(c => c.CrossSection).ToList();
            if (module == null || modules == 0)
            {
                return cables.LastOrDefault();
            }

            var limit = type == CableRoutingType.YConnector ? _settings.MaxVoltageDropYConnector
                : type == CableRoutingType.StringCombinerBox ? _settings.MaxVoltageDropStringCombinerBox
                : _settings.MaxVoltageDropInverter;
            var metres = length * _settings.UnitsSettings.ConvertToMMUnrounded(1) / 1000;
            double Drop(Cable c) => metres * strings * module.Impp * c.Resistance * (1 + c.TempCoefficient * (_settings.CableTemperature - 20)) / c.CrossSection / (modules * module.Vmpp) * 100;
            return cables.FirstOrDefault(c => Drop(c) <= limit) ?? cables.LastOrDefault();
        }

        /// <summary>
        /// What is cabled to what: the start item with its plus and minus points, the end point,
        /// the step, and the module and module count of the strings the cable carries, with the
        /// number of those strings.
        /// </summary>
        private List<((BaseConfigItem Item, Point3d Plus, Point3d Minus) From, Point3d To, CableRoutingType Type, Module Module, int Modules, int Strings)> GetConnections(Database db, Transaction tr)
        {
            var config = SystemConfig.Load(db, tr);
            var racks = RackInstance.GetFromDrawing(db, tr, false);
            var modules = ModuleInstance.GetFromDrawing(db, tr, false);
            Point3d? Placed(string handle) => !string.IsNullOrEmpty(handle) && db.TryGetObjectId(new Handle(Convert.ToInt64(handle, 16)), out var id) ? ((BlockReference)tr.GetObject(id, OpenMode.ForRead)).Position : null;
            (Point3d?, CableRoutingType) Next(BaseConfigItem item)
            {
                var input = item.Parent as MPPInput ?? item.Parent?.Parent as MPPInput;
                if (item is StringConfigItem && item.Parent is YConnectorConfigItem yConnector)
                {
                    return (Placed(yConnector.PlacedHandle), CableRoutingType.YConnector);
                }

                return input?.StringCombinerBox != null && !(item is MPPInput)
                    ? (Placed(input.StringCombinerBoxHandle), CableRoutingType.StringCombinerBox)
                    : (Placed(SystemConfig.GetInverterForChild(item)?.PlacedHandle), CableRoutingType.Inverter);
            }

            var connections = new List<((BaseConfigItem Item, Point3d, Point3d) From, Point3d, CableRoutingType, Module Module, int Modules, int)>();
            foreach (var mapping in MappingString.GetFromDrawing(db, tr))
            {
                var item = config.GetAllItems().OfType<StringConfigItem>().FirstOrDefault(s => s.Id == mapping.Id);
                var centres = mapping.ModuleInstanceIds.Select(i => modules.FirstOrDefault(m => m.InstanceId == i)).Where(m => m != null).Select(m => (Center: m.GetCenter(tr), Module: m.GetModule(tr)))
                    .Concat(mapping.RackModules.Select(p => racks.FirstOrDefault(r => r.InstanceId == p.RackInstanceId) is { } r ? (Center: r.GetModuleCenter(p, tr), Module: r.Rack.Module) : default).Where(c => c.Module != null))
                    .ToList();
                var (to, type) = item == null ? (null, CableRoutingType.None) : Next(item);
                if (to == null || centres.Count == 0)
                {
                    continue;
                }

                connections.Add(((item, centres[0].Center, centres[centres.Count - 1].Center), to.Value, type, centres[0].Module, centres.Count, 1));
            }

            var wired = connections.ToList();
            foreach (var device in config.GetAllItems().Where(i => i is YConnectorConfigItem || (i is MPPInput { StringCombinerBox: not null })))
            {
                var at = Placed(device is MPPInput input ? input.StringCombinerBoxHandle : device.PlacedHandle);
                var (to, type) = Next(device);
                var carried = wired.Where(c => device.GetAllChildren().Contains(c.From.Item)).ToList();
                if (at != null && to != null)
                {
                    connections.Add(((device, at.Value, at.Value), to.Value, type, carried.FirstOrDefault().Module, carried.FirstOrDefault().Modules, carried.Count));
                }
            }

            return connections;
        }

        /// <summary>
        /// The way from the start onto the network, along it and off it to the end; null when the
        /// network does not join the two. The lines are split where another line's vertex lies
        /// on them, so connectors join them between their vertices.
        /// </summary>
        private static List<Point3d> FindWay(Point3d start, Point3d end, List<LineString> network, List<LineString> starts)
        {
            var entry = Nearest(start, starts).Point;
            var exit = Nearest(end, network).Point;
            var graph = new VSPlanarGraph();
            var tolerance = 1e-6;
            var vertices = network.SelectMany(l => l.Coordinates).Append(entry).Append(exit).ToList();
            foreach (var line in network)
            {
                for (var i = 1; i < line.NumPoints; i++)
                {
                    var segment = new LineSegment(line.GetCoordinateN(i - 1), line.GetCoordinateN(i));
                    var cuts = vertices.Where(c => NearestPointComputer.GetNearestPointOnLineSegment(c, segment).Distance3D(c) < tolerance).OrderBy(c => segment.P0.Distance3D(c)).ToList();
                    var from = segment.P0;
                    foreach (var cut in cuts.Append(segment.P1))
                    {
                        graph.AddLine(new LineSegment(from, cut), tolerance);
                        from = cut;
                    }
                }
            }

            graph.TryFindNode(entry, tolerance, out var first);
            graph.TryFindNode(exit, tolerance, out var last);
            var way = ShortestWay(first, last);
            return way?.Select(c => c.ToPoint3d()).Prepend(start).Append(end).ToList();
        }

        /// <summary>
        /// Dijkstra's shortest way between two nodes, by the lengths of the connections; the
        /// coordinates from the first node to the last, null when they are not joined.
        /// </summary>
        private static List<Coordinate> ShortestWay(VSGraphNode first, VSGraphNode last)
        {
            var distances = new Dictionary<VSGraphNode, double> { [first] = 0 };
            var previous = new Dictionary<VSGraphNode, VSGraphNode>();
            var open = new List<VSGraphNode> { first };
            while (open.Count > 0)
            {
                var node = open.OrderBy(n => distances[n]).First();
                open.Remove(node);
                if (node == last)
                {
                    break;
                }

                foreach (var connection in node.Connections)
                {
                    var distance = distances[node] + connection.Line.P0.Distance3D(connection.Line.P1);
                    if (!distances.TryGetValue(connection.Destination, out var known) || distance < known)
                    {
                        distances[connection.Destination] = distance;
                        previous[connection.Destination] = node;
                        open.Add(connection.Destination);
                    }
                }
            }

            if (!previous.ContainsKey(last) && last != first)
            {
                return null;
            }

            var way = new List<Coordinate>();
            for (var node = last; node != null; node = previous.TryGetValue(node, out var before) ? before : null)
            {
                way.Insert(0, node.Coordinate);
            }

            return way;
        }

        /// <summary>
        /// The point of the lines nearest the point, and how far it is in plan.
        /// </summary>
        private static (Coordinate Point, double Distance) Nearest(Point3d point, List<LineString> lines)
        {
            return lines.SelectMany(l => Enumerable.Range(1, l.NumPoints - 1).Select(i => new LineSegment(l.GetCoordinateN(i - 1), l.GetCoordinateN(i))))
                .Select(s => NearestPointComputer.GetNearestPointOnLineSegment(point.ToNetTopo(), s))
                .Select(p => (Point: p, Distance: Math.Sqrt((p.X - point.X) * (p.X - point.X) + (p.Y - point.Y) * (p.Y - point.Y))))
                .OrderBy(p => p.Distance)
                .FirstOrDefault();
        }
    }
}
