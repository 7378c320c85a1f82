using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core
{
    /// <summary>
    /// The path of a cable tray: a 3D polyline on its tray's layer, marked with its tray type and
    /// the tray it carries.
    /// </summary>
    public class CableTrayPath
    {
        public CableTrayPath(CableTrayType trayType)
        {
            TrayType = trayType;
        }

        public CableTrayType TrayType { get; }

        public ObjectId ObjectId { get; private set; }

        /// <summary>
        /// The name of the tray's layer item, such as that of LV IDC trays.
        /// </summary>
        public string TrayName { get; private set; }

        /// <summary>
        /// Makes the polyline this path, on the tray's layer with its line weight.
        /// </summary>
        public void WriteInfoToEntity(Polyline3d polyline, Database db, Transaction tr, LayerInfoItem trayInfo)
        {
            polyline.LayerId = trayInfo.Create(db, tr);
            polyline.LineWeight = trayInfo.LineWeight;
            ObjectId = polyline.ObjectId;
            TrayName = trayInfo.SourceName;
            ObjectId.AddValues(new List<AcadAttribute>
            {
                new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.CableTrayPath.CurrentName),
                new AcadAttribute(AttributeNames.CableTrayType, TrayType.ToString()),
                new AcadAttribute(AttributeNames.TrayName, TrayName),
            }, tr);
        }

        public static List<CableTrayPath> GetFromDrawing(Database db, Transaction tr)
        {
            return EntitySelector.GetSolarEntitiesByType<Polyline3d>(SolarEntityType.CableTrayPath, db, tr)
                .Select(p => new CableTrayPath(Enum.Parse<CableTrayType>(AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.CableTrayType, tr)))
                {
                    ObjectId = p.ObjectId,
                    TrayName = AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.TrayName, tr),
                })
                .ToList();
        }

        public Polyline3d GetEntity(Transaction tr)
        {
            return (Polyline3d)tr.GetObject(ObjectId, OpenMode.ForRead);
        }
    }
}
