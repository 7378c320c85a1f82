using System.Linq;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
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
        private readonly Document _doc;
        private readonly KeepOutSettings _settings;

        public KeepoutZonesWorker(double distanceMm)
        {
            _distanceMm = distanceMm;
        }

        /// <param name="settings">the distances, read in drawing units</param>
        public KeepoutZonesWorker(Document doc, KeepOutSettings settings)
        {
            _doc = doc;
            _settings = settings;
        }

        /// <summary>
        /// The zones of the drawing's roofs: around each obstacle, its outline in plan reaching
        /// the obstacle distance further; along each roof's edges, the line the roof edge distance
        /// inside its outline. The zones made before are replaced.
        /// </summary>
        public Task CreateZones()
        {
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var layerInfo = LayersInformation.Instance.KeepOutZone;
                layerInfo.Create(db, tr);
                foreach (var old in db.GetEntities<AcadPolyline>(tr).Where(p => p.Layer == layerInfo.Name && AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.SolarEntityType, tr) == SolarEntityType.KeepOutZone))
                {
                    tr.GetObject(old.ObjectId, OpenMode.ForWrite).Erase();
                }

                var obstacles = RoofModeler.GetObstacleLayersNames();
                foreach (var solid in db.GetEntities<Solid3d>(tr))
                {
                    var distance = obstacles.Contains(solid.Layer) ? _settings.ObstacleDistance
                        : solid.Layer == LayersInformation.Instance.RoofSurface.Name ? -_settings.RoofEdgeDistance
                        : 0;
                    var zone = distance == 0 ? null : solid.GetOutlinePolygon().Buffer(distance, new BufferParameters { JoinStyle = JoinStyle.Mitre }) as Polygon;
                    if (zone == null || zone.IsEmpty)
                    {
                        continue;
                    }

                    var outline = zone.ExteriorRing.ToPolyline();
                    outline.SetDatabaseDefaults(db);
                    outline.Layer = layerInfo.Name;
                    var id = outline.AddToDatabase(db, tr);
                    AcadAttributesWorker.AddValue(id, new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.KeepOutZone.CurrentName), tr);
                }

                tr.Commit();
            }

            return Task.CompletedTask;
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
