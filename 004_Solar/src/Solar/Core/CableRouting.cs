using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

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
