using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using Solar.Standalone;
using Solar.Standalone.Exceptions;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// Labels the mapping strings by their wiring group: the group name of the string, or of the
    /// first item above it that has one, and the string's number in the group, in the
    /// configuration's order. A label is a text at the string's first module.
    /// </summary>
    public class ReLabelStings
    {
        private readonly Document _doc;

        public ReLabelStings(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Throws, to be told to the user, when no item of the configuration is in a group.
        /// </summary>
        public void CheckWiringGroups()
        {
            if (SystemConfig.Load(_doc.Database).GetAllItems().All(i => string.IsNullOrEmpty(i.GroupName)))
            {
                throw new UserException(ErrorMessages.NoWiringGroups);
            }
        }

        /// <summary>
        /// Writes the labels anew; strings of no group get none.
        /// </summary>
        public void Relabel(string separator)
        {
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (var old in EntitySelector.GetSolarEntitiesByType<DBText>(SolarEntityType.StringLabel, db, tr))
                {
                    tr.GetObject(old.ObjectId, OpenMode.ForWrite).Erase();
                }

                var mappings = MappingString.GetFromDrawing(db, tr);
                var counts = new Dictionary<string, int>();
                foreach (var item in SystemConfig.Load(db, tr).GetAllItems().OfType<StringConfigItem>())
                {
                    var mapping = mappings.FirstOrDefault(m => m.Id == item.Id);
                    var group = GetGroupName(item);
                    if (mapping == null || string.IsNullOrEmpty(group))
                    {
                        continue;
                    }

                    counts[group] = counts.TryGetValue(group, out var count) ? count + 1 : 1;
                    var line = (AcadPolyline)tr.GetObject(mapping.ObjectId, OpenMode.ForRead);
                    var label = new DBText
                    {
                        TextString = group + separator + counts[group].ToString(CultureInfo.InvariantCulture),
                        Position = line.GetPoint3dAt(0),
                        Height = VSUnitsconverter.ConvertMMRounded(400, DrawingUnitsManager.CurrentUnits),
                    };
                    label.SetDatabaseDefaults(db);
                    label.LayerId = line.LayerId;
                    var id = label.AddToDatabase(db, tr);
                    id.AddValues(new List<AcadAttribute>
                    {
                        new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.StringLabel.CurrentName),
                        new AcadAttribute(AttributeNames.OwnerId, item.Id),
                    }, tr);
                }

                tr.Commit();
            }
        }

        private static string GetGroupName(BaseConfigItem item)
        {
            for (; item != null; item = item.Parent)
            {
                if (!string.IsNullOrEmpty(item.GroupName))
                {
                    return item.GroupName;
                }
            }

            return null;
        }
    }
}
