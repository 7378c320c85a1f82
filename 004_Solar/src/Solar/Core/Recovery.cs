using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using NetTopologySuite.Geometries;

namespace Solar.Core
{
    public static class Recovery
    {
        /// <summary>
        /// Writes the boundary's record anew from the racks and modules that stand visible inside
        /// it, which then belong to it. When the entity is no layout boundary, or nothing stands
        /// inside, the record is left as it was and the failure is reported.
        /// </summary>
        public static void RecoveryLayoutBoundary(Document doc, ObjectId id)
        {
            var db = doc.Database;
            using (doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var boundary = LayoutBoundary.CreateFromEntity(id, tr);
                if (boundary == null)
                {
                    Logger.Error(ErrorMessages.RecoveryLayoutFailed);
                    return;
                }

                var polygon = boundary.GetPolygon(tr);
                bool Inside(ObjectId entityId)
                {
                    var center = ((Entity)tr.GetObject(entityId, OpenMode.ForRead)).GetCenter();
                    return polygon.Contains(new Point(center.X, center.Y));
                }

                var racks = RackInstance.GetFromDrawing(db, tr, true).Where(r => Inside(r.ObjectId)).ToList();
                var modules = ModuleInstance.GetFromDrawing(db, tr, true).Where(m => Inside(m.ObjectId)).ToList();
                if (racks.Count == 0 && modules.Count == 0)
                {
                    Logger.Error(ErrorMessages.RecoveryLayoutFailed);
                    return;
                }

                foreach (var owned in racks.Select(r => r.ObjectId).Concat(modules.Select(m => m.ObjectId)))
                {
                    AcadAttributesWorker.AddValue(owned, new AcadAttribute(AttributeNames.SolarBoundaryOwnerId, boundary.Id), tr);
                }

                boundary.SetLayout(racks.Select(r => r.InstanceId), modules.Select(m => m.InstanceId), tr);
                tr.Commit();
            }
        }
    }
}
