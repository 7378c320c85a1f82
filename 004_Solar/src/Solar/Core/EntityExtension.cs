/*
 * Adds extension methods to AutoCAD entities for rotating and moving them, reading their extents
 * as a centre, size or bounding box, reading and writing an instance-id attribute, checking layer
 * visibility, resolving colour, setting a linetype and deriving direction vectors. Every angle is
 * taken in degrees and converted to radians. All extents-based members go through
 * GetGeometricExtents, which returns a zero-size box at the origin when AutoCAD cannot compute
 * extents. Centres, sizes and default rotation centres then fall back to the origin.
 */
using System;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Geo.Geometry;
using Solar.Standalone.Utilities;

namespace Solar.Core
{
    public static class EntityExtension
    {
        public static void RotateAtZ(this Entity ent, double angle, Point3d rotateCenter)
        {
            // A zero angle returns early without touching the entity; otherwise the entity turns
            // about a vertical axis through rotateCenter.
            if (angle == 0) return;
            Matrix3d rotationTransform = Matrix3d.Rotation(angle / 180.0 * Math.PI, new Vector3d(0, 0, 1),
                    rotateCenter);
            ent.TransformBy(rotationTransform);
        }

        public static void RotateAtZ(this Entity ent, double angle)
        {
            if (angle == 0) return;
            // Without an explicit centre the entity turns about the middle of its extents, e.g.
            // extents (0,0,0) to (4,2,0) give a centre of (2,1,0), so it spins in place; if the
            // extents cannot be read, the centre becomes the origin.
            Extents3d ext = ent.GetGeometricExtents();
            Vector3d diff = ext.MaxPoint - ext.MinPoint;
            Point3d rotateCenter = ext.MinPoint + diff / 2;
            Matrix3d rotationTransform = Matrix3d.Rotation(angle / 180.0 * Math.PI, new Vector3d(0, 0, 1),
                    rotateCenter);
            ent.TransformBy(rotationTransform);
        }

        public static void RotateAtX(this Entity ent, double angle, Point3d rotateCenter)
        {
            Matrix3d rotationTransform = Matrix3d.Rotation(angle / 180.0 * Math.PI, new Vector3d(1, 0, 0),
                    rotateCenter);
            ent.TransformBy(rotationTransform);
        }

        public static void RotateAtX(this Entity ent, double angle)
        {
            if (angle == 0) return;
            Extents3d ext = ent.GetGeometricExtents();
            Vector3d diff = ext.MaxPoint - ext.MinPoint;
            Point3d rotateCenter = ext.MinPoint + diff / 2;
            Matrix3d rotationTransform = Matrix3d.Rotation(angle / 180.0 * Math.PI, new Vector3d(1, 0, 0),
                    rotateCenter);
            ent.TransformBy(rotationTransform);
        }

        public static void RotateAtY(this Entity ent, double angle, Point3d rotateCenter)
        {
            if (angle == 0) return;
            Matrix3d rotationTransform = Matrix3d.Rotation(angle / 180.0 * Math.PI, new Vector3d(0, 1, 0),
                    rotateCenter);
            ent.TransformBy(rotationTransform);
        }

        public static void RotateAtY(this Entity ent, double angle)
        {
            if (angle == 0) return;
            Extents3d ext = ent.GetGeometricExtents();
            Vector3d diff = ext.MaxPoint - ext.MinPoint;
            Point3d rotateCenter = ext.MinPoint + diff / 2;
            Matrix3d rotationTransform = Matrix3d.Rotation(angle / 180.0 * Math.PI, new Vector3d(0, 1, 0), rotateCenter);
            ent.TransformBy(rotationTransform);
        }

        public static void Translate(this Entity ent, Vector3d translateVec)
        {
            Matrix3d displacementTransform = Matrix3d.Displacement(translateVec);
            ent.TransformBy(displacementTransform);
        }

        public static void Translate(this Entity ent, Point3d translateVec)
        {
            // The point's coordinates are used as the offset itself, so Point3d(1,2,0) shifts the
            // entity by 1 along X and 2 along Y rather than moving it to that point.
            Matrix3d displacementTransform = Matrix3d.Displacement(new Vector3d(translateVec.X, translateVec.Y, translateVec.Z));
            ent.TransformBy(displacementTransform);
        }

        public static Point3d GetCenter(this Entity ent)
        {
            Extents3d ext = ent.GetGeometricExtents();
            return GetCenter(ent, ext);
        }

        public static Extents3d GetGeometricExtents(this Entity ent)
        {
            try
            {
                // When reading GeometricExtents throws an AutoCAD runtime exception, the catch
                // turns it into a zero-size box at the origin, so callers get a value instead of
                // the exception.
                return ent.GeometricExtents;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                return new Extents3d(new Point3d(0, 0, 0), new Point3d(0, 0, 0));
            }
        }

        public static Point3d GetCenter(this Entity ent, Extents3d geometricExtents)
        {
            // The centre is the midpoint of each axis range, e.g. X from 2 to 6 gives 4.
            return new Point3d((geometricExtents.MaxPoint.X + geometricExtents.MinPoint.X) / 2,
                (geometricExtents.MaxPoint.Y + geometricExtents.MinPoint.Y) / 2,
                (geometricExtents.MaxPoint.Z + geometricExtents.MinPoint.Z) / 2);
        }

        public static Size GetSize(this Entity ent)
        {
            Extents3d ext = ent.GetGeometricExtents();
            // Each size component is max minus min on that axis, so a flat polyline gets a zero Z
            // size and failed extents give all zeros.
            Vector3d diff = ext.MaxPoint - ext.MinPoint;
            return new Size(diff.X, diff.Y, diff.Z);
        }

        public static BoundingBox GetBoundingBox(this Entity ent)
        {
            Extents3d ext = ent.GetGeometricExtents();
            return GetBoundingBox(ent, ext);
        }

        public static BoundingBox GetBoundingBox(this Entity ent, Extents3d geometricExtents)
        {
            // The min corner is passed first and the max corner second, each in X, Y, Z order.
            return new BoundingBox(geometricExtents.MinPoint.X, geometricExtents.MinPoint.Y, geometricExtents.MinPoint.Z,
                geometricExtents.MaxPoint.X, geometricExtents.MaxPoint.Y, geometricExtents.MaxPoint.Z);
        }

        public static string UpdateInstanceId(this Entity ent, Transaction trans)
        {
            // The id is read within the caller's transaction; only when it is null or empty is a
            // new GUID made and stored on the entity's ObjectId, and the method returns whichever
            // value it ends up holding.
            var instanceId = AcadAttributesWorker.GetValue(ent.ObjectId, AttributeNames.InstanceId, trans);
            if (string.IsNullOrEmpty(instanceId))
            {
                instanceId = GuidTool.GenGuid();
                AcadAttributesWorker.AddValue(ent.ObjectId, new AcadAttribute(AttributeNames.InstanceId, instanceId), trans);
            }
            return instanceId;
        }

        /// <summary>
        /// An entity is seen unless its layer is off or frozen.
        /// </summary>
        public static bool IsVisible(this Entity ent, Transaction trans)
        {
            // The cast expects LayerId to open as a layer table record; a layer that is either off
            // or frozen makes the entity count as not visible.
            var layer = (LayerTableRecord)trans.GetObject(ent.LayerId, OpenMode.ForRead);
            return !layer.IsOff && !layer.IsFrozen;
        }

        public static Color GetColor(this Entity ent, Transaction trans)
        {
            Color col;
            // Only ByLayer is resolved to the layer's colour; any other colour, including ByBlock,
            // is returned as set on the entity.
            if (ent.Color.IsByLayer)
            {
                // The layer is opened even if it is erased, and only for reading.
                var layer = (LayerTableRecord)trans.GetObject(ent.LayerId, OpenMode.ForRead, true, true);
                col = layer.Color;
            }
            else
            {
                col = ent.Color;
            }
            return col;
        }

        public static bool SetLineType(this Entity entity, string linetype)
        {
            // An entity that is not yet in a database uses the active document's database and
            // takes its defaults; one already in a database keeps its layer, colour and weight.
            var db = entity.Database ?? AcadUtility.ActiveDocument.Database;
            // The linetype is loaded and assigned in one transaction; a failed load returns false
            // before Commit, so disposing the transaction discards it and Linetype is never set.
            using (var trans = db.TransactionManager.StartTransaction())
            {
                if (entity.Database == null) entity.SetDatabaseDefaults(AcadUtility.ActiveDocument.Database);
                bool ok = AcadUtility.LoadLineType(linetype, db, trans);
                if (!ok) { return false; }
                entity.Linetype = linetype;
                trans.Commit();
            }
            return true;
        }

        public static void GetVectorsForRowDetection(this Entity ent,
            out Vector3d ForwardVectorNormalized,
            out Vector3d RightVectorNormalized,
            out Point3d Center,
            double angle = 0)
        {
            // The centre comes from the extents and falls back to the origin when they cannot be
            // read.
            Center = GetCenter(ent);            
            Matrix3d rotationTransform = Matrix3d.Rotation(angle / 180.0 * Math.PI, new Vector3d(0, 0, 1),
                    Center);
            
            // Multiplying a vector by the matrix applies only the rotation, so the centre has no
            // effect on the directions. With angle 0, Right is (1,0,0) and Forward is (0,1,0);
            // with angle 90, Right becomes (0,1,0) and Forward (-1,0,0). The division by length
            // leaves each vector at unit length.
            RightVectorNormalized = rotationTransform * (new Vector3d(1, 0, 0));
            RightVectorNormalized = RightVectorNormalized / RightVectorNormalized.Length;

            ForwardVectorNormalized = rotationTransform * (new Vector3d(0, 1, 0));
            ForwardVectorNormalized = ForwardVectorNormalized / ForwardVectorNormalized.Length;            
        }
    }
}
