using Autodesk.AutoCAD.DatabaseServices;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Buffer;
using Solar.Core;
using Solar.Standalone;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace SolarRooftop
{
    /// <summary>
    /// Draws keep-out zones: areas that reach the keep-out distance beyond what they keep clear.
    /// </summary>
    public class KeepoutZonesWorker
    {
        private readonly double _distanceMm;

        public KeepoutZonesWorker(double distanceMm)
        {
            _distanceMm = distanceMm;
        }

        /// <summary>
        /// The zone around a road outline of the current drawing. A distance of 0, or no road,
        /// makes no zone.
        /// </summary>
        public void CreateSingleRoadZone(ObjectId roadId)
        {
            var doc = AcadUtility.ActiveDocument;
            if (roadId.IsNull || _distanceMm <= 0 || doc == null)
            {
                return;
            }

            var db = doc.Database;
            using (doc.LockDocument())
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var road = (AcadPolyline)tr.GetObject(roadId, OpenMode.ForRead);
                var distance = VSUnitsconverter.ConvertMMUnrounded(_distanceMm, DrawingUnitsManager.CurrentUnits);
                var zone = (Polygon)road.ToNetTopoPolygon(false).Buffer(distance, new BufferParameters { JoinStyle = JoinStyle.Mitre });

                var layerInfo = LayersInformation.Instance.KeepOutZone;
                layerInfo.Create(db, tr);
                var outline = zone.ExteriorRing.ToPolyline();
                outline.SetDatabaseDefaults(db);
                outline.Layer = layerInfo.Name;
                outline.AddToDatabase(db, tr);
                tr.Commit();
            }
        }
    }
}
