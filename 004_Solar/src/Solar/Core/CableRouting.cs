using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Solar.Core
{
    /// <summary>
    /// The route of a cable: a 3D polyline marked as a cable routing, with the pole it runs from.
    /// </summary>
    public class CableRouting
    {
        private readonly ObjectId _id;
        private readonly Transaction _tr;

        private CableRouting(ObjectId id, Transaction tr, Polarity.PolarityType polarityType)
        {
            _id = id;
            _tr = tr;
            PolarityType = polarityType;
        }

        public Polarity.PolarityType PolarityType { get; }

        /// <summary>
        /// Draws a route through the points, from the item the cable starts at, of the polarity;
        /// the cable of the catalogue it needs is kept with it, when there is one.
        /// </summary>
        public static CableRouting Create(List<Point3d> points, Polarity.PolarityType polarity, string fromItemId, CableRoutingType type, Standalone.Classes.Cable cable, Database db, Transaction tr)
        {
            var line = new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(points.ToArray()), false);
            line.SetDatabaseDefaults(db);
            var id = line.AddToDatabase(db, tr);
            id.AddValues(new List<AcadAttribute>
            {
                new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.CableRouting.CurrentName),
                new AcadAttribute(AttributeNames.PolarityType, polarity.ToString()),
                new AcadAttribute(AttributeNames.OwnerId, fromItemId),
                new AcadAttribute(AttributeNames.CableRoutingType, type.ToString()),
                new AcadAttribute(AttributeNames.CableId, cable?.DatabaseId ?? string.Empty),
            }, tr);
            return new CableRouting(id, tr, polarity);
        }

        /// <summary>
        /// Null when the entity is no cable routing.
        /// </summary>
        public static CableRouting CreateFromEntity(ObjectId id, Transaction tr)
        {
            if (!(tr.GetObject(id, OpenMode.ForRead) is Polyline3d) || AcadAttributesWorker.GetValue(id, AttributeNames.SolarEntityType, tr) != SolarEntityType.CableRouting)
            {
                return null;
            }

            return new CableRouting(id, tr, Enum.Parse<Polarity.PolarityType>(AcadAttributesWorker.GetValue(id, AttributeNames.PolarityType, tr) ?? nameof(Polarity.PolarityType.Plus)));
        }

        public static List<CableRouting> GetFromDrawing(Database db, Transaction tr)
        {
            return EntitySelector.GetSolarEntitiesByType<Polyline3d>(SolarEntityType.CableRouting, db, tr).Select(p => CreateFromEntity(p.ObjectId, tr)).ToList();
        }

        /// <summary>
        /// Erases the routing in the transaction it was read in.
        /// </summary>
        public void RemoveFromDrawing()
        {
            _tr.GetObject(_id, OpenMode.ForWrite).Erase();
        }
    }
}
