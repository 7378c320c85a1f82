using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Newtonsoft.Json;
using Solar.Standalone;
using SolarRooftop;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace Solar.Core
{
    /// <summary>
    /// A string of the system configuration wired onto modules: a polyline through the modules'
    /// centres in their order, on the string mapping layer in the string's colour. It keeps the
    /// string's id and its modules: module instances on a roof, module places of racks on the
    /// ground. A rooftop string also has its polarity line, back from its last module to its first
    /// along the bottom or the top of its modules, as its interconnection says.
    /// </summary>
    public class MappingString
    {
        private MappingString(ObjectId objectId, string id, Data data)
        {
            ObjectId = objectId;
            Id = id;
            ModuleInstanceIds = data.ModuleInstanceIds;
            RackModules = data.RackModules;
            MappingStringColorIndex = data.ColorIndex;
            Interconnection = data.Interconnection;
        }

        public ObjectId ObjectId { get; }

        /// <summary>
        /// The id of the string's configuration item.
        /// </summary>
        public string Id { get; }

        public List<string> ModuleInstanceIds { get; }

        public List<RackModule> RackModules { get; }

        public short MappingStringColorIndex { get; }

        public InterconnectionArrayType Interconnection { get; private set; }

        /// <summary>
        /// Draws the string through the points, the centres of its modules.
        /// </summary>
        public static MappingString Create(string stringId, List<Point3d> points, List<string> moduleInstanceIds, List<RackModule> rackModules, short colorIndex, Database db, Transaction tr)
        {
            var line = new AcadPolyline();
            line.SetPoints(points);
            line.SetDatabaseDefaults(db);
            line.LayerId = LayersInformation.Instance.StringMapping.Create(db, tr);
            line.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
            var id = line.AddToDatabase(db, tr);
            var data = new Data { ModuleInstanceIds = moduleInstanceIds, RackModules = rackModules, ColorIndex = colorIndex };
            id.AddValues(new List<AcadAttribute>
            {
                new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.MappingString.CurrentName),
                new AcadAttribute(AttributeNames.OwnerId, stringId),
                new AcadAttribute(AttributeNames.SerializableInfo, JsonConvert.SerializeObject(data)),
            }, tr);
            var mapping = new MappingString(id, stringId, data);
            if (moduleInstanceIds.Count > 0)
            {
                mapping.DrawPolarity(db, tr);
            }

            return mapping;
        }

        /// <summary>
        /// The mapping string of a mapping string or of its polarity line, null for anything else.
        /// </summary>
        public static MappingString CreateFromEntity(ObjectId id, Database db, Transaction tr)
        {
            var type = AcadAttributesWorker.GetValue(id, AttributeNames.SolarEntityType, tr);
            if (type != SolarEntityType.MappingString && type != SolarEntityType.Polarity)
            {
                return null;
            }

            var stringId = AcadAttributesWorker.GetValue(id, AttributeNames.OwnerId, tr);
            return GetFromDrawing(db, tr).FirstOrDefault(m => m.Id == stringId);
        }

        public static List<MappingString> GetFromDrawing(Database db, Transaction tr)
        {
            return EntitySelector.GetSolarEntitiesByType<AcadPolyline>(SolarEntityType.MappingString, db, tr)
                .Select(p => new MappingString(p.ObjectId, AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.OwnerId, tr),
                    JsonConvert.DeserializeObject<Data>(AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.SerializableInfo, tr))))
                .ToList();
        }

        /// <summary>
        /// The polarity line runs along the other side of the modules from now on.
        /// </summary>
        public void SwapInterconnection(Database db, Transaction tr)
        {
            Interconnection = Interconnection == InterconnectionArrayType.Bottom ? InterconnectionArrayType.Top : InterconnectionArrayType.Bottom;
            var data = JsonConvert.DeserializeObject<Data>(AcadAttributesWorker.GetValue(ObjectId, AttributeNames.SerializableInfo, tr));
            data.Interconnection = Interconnection;
            AcadAttributesWorker.AddValue(ObjectId, new AcadAttribute(AttributeNames.SerializableInfo, JsonConvert.SerializeObject(data)), tr);
            DrawPolarity(db, tr);
        }

        /// <summary>
        /// The mapping string and its polarity line go from the drawing.
        /// </summary>
        public void Erase(Database db, Transaction tr)
        {
            foreach (var id in GetPolarityLines(db, tr).Append(ObjectId))
            {
                tr.GetObject(id, OpenMode.ForWrite).Erase();
            }
        }

        /// <summary>
        /// Draws the polarity line anew, 100 mm beyond the modules' box.
        /// </summary>
        private void DrawPolarity(Database db, Transaction tr)
        {
            foreach (var old in GetPolarityLines(db, tr))
            {
                tr.GetObject(old, OpenMode.ForWrite).Erase();
            }

            var line = (AcadPolyline)tr.GetObject(ObjectId, OpenMode.ForRead);
            var box = line.GeometricExtents;
            var modules = ModuleInstance.GetFromDrawing(db, tr, false).Where(m => ModuleInstanceIds.Contains(m.InstanceId)).Select(m => ((Entity)tr.GetObject(m.ObjectId, OpenMode.ForRead)).GetGeometricExtents()).ToList();
            var offset = VSUnitsconverter.ConvertMMUnrounded(100, DrawingUnitsManager.CurrentUnits);
            var y = Interconnection == InterconnectionArrayType.Bottom
                ? modules.Select(m => m.MinPoint.Y).Append(box.MinPoint.Y).Min() - offset
                : modules.Select(m => m.MaxPoint.Y).Append(box.MaxPoint.Y).Max() + offset;
            var first = line.GetPoint3dAt(0);
            var last = line.GetPoint3dAt(line.NumberOfVertices - 1);
            var polarity = new AcadPolyline();
            polarity.SetPoints(new List<Point3d> { last, new Point3d(last.X, y, 0), new Point3d(first.X, y, 0), first });
            polarity.SetDatabaseDefaults(db);
            polarity.LayerId = line.LayerId;
            polarity.Color = line.Color;
            var id = polarity.AddToDatabase(db, tr);
            id.AddValues(new List<AcadAttribute>
            {
                new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.Polarity.CurrentName),
                new AcadAttribute(AttributeNames.OwnerId, Id),
            }, tr);
        }

        private List<ObjectId> GetPolarityLines(Database db, Transaction tr)
        {
            return EntitySelector.GetSolarEntitiesByType<AcadPolyline>(SolarEntityType.Polarity, db, tr)
                .Where(p => AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.OwnerId, tr) == Id)
                .Select(p => p.ObjectId)
                .ToList();
        }

        private class Data
        {
            public List<string> ModuleInstanceIds { get; set; } = new List<string>();

            public List<RackModule> RackModules { get; set; } = new List<RackModule>();

            public short ColorIndex { get; set; }

            public InterconnectionArrayType Interconnection { get; set; }
        }
    }
}
