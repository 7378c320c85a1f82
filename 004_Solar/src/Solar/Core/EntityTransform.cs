using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Solar.Core
{
    /// <summary>
    /// Turns entities about the Z axis; angles are in degrees, counter-clockwise.
    /// </summary>
    public static class EntityTransform
    {
        /// <summary>
        /// Turns every model space entity of the given classes about the point.
        /// </summary>
        public static void RotateByAngleZ(double angle, Database db, Transaction tr, Type[] types, Point3d center)
        {
            foreach (var entity in db.GetEntities<Entity>(tr).Where(e => types.Any(t => t.IsInstanceOfType(e))))
            {
                ((Entity)tr.GetObject(entity.ObjectId, OpenMode.ForWrite)).RotateAtZ(angle, center);
            }
        }

        /// <summary>
        /// Turns the entity about the centre of its extents, so that it stays in place; it need
        /// not be in the drawing yet.
        /// </summary>
        public static void RotateByAngleZ(Entity entity, double angle, Transaction tr)
        {
            entity.RotateAtZ(angle);
        }
    }
}
