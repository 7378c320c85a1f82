using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core.Constants;

namespace Solar.Core
{
    /// <summary>
    /// A compass is a reference to one of the compass blocks. A layout follows the direction of
    /// its compass: its rows run along the compass's x axis, which is turned by the compass's angle
    /// in degrees, counter-clockwise from the drawing's x axis. A boundary linked to a compass
    /// keeps the compass's instance id; any other follows the drawing's first compass, and without
    /// one the angle is 0.
    /// </summary>
    public static class Compass
    {
        private static readonly string[] BlockNamesOfCompasses = { BlockNames.CompassClockwise, BlockNames.CompassNonClockwise1, BlockNames.CompassNonClockwise2 };

        /// <summary>
        /// The angle of the drawing's first compass.
        /// </summary>
        public static double GetAngle(Database db, Transaction tr)
        {
            var compass = GetCompasses(db, tr).FirstOrDefault();
            return compass == null ? 0 : ToDegrees(compass.Rotation);
        }

        public static double GetAngleFromBoundary(Database db, Transaction tr, LayoutBoundary boundary)
        {
            var compass = string.IsNullOrEmpty(boundary.CompassInstanceId)
                ? null
                : GetCompasses(db, tr).FirstOrDefault(c => AcadAttributesWorker.GetValue(c.ObjectId, AttributeNames.InstanceId, tr) == boundary.CompassInstanceId);
            return compass == null ? GetAngle(db, tr) : ToDegrees(compass.Rotation);
        }

        /// <summary>
        /// The angle of the boundary the block belongs to. A block of no boundary takes the
        /// drawing's compass when useDrawingCompass is set, else 0.
        /// </summary>
        public static double GetAngleFromBlockRef(Database db, Transaction tr, BlockReference blockRef, bool useDrawingCompass)
        {
            var boundaryId = AcadAttributesWorker.GetValue(blockRef.ObjectId, AttributeNames.SolarBoundaryOwnerId, tr);
            var boundary = LayoutBoundary.GetBoundaries(db, tr, false, false).FirstOrDefault(b => b.Id == boundaryId);
            if (boundary != null)
            {
                return GetAngleFromBoundary(db, tr, boundary);
            }

            return useDrawingCompass ? GetAngle(db, tr) : 0;
        }

        /// <summary>
        /// An azimuth, clockwise from north in degrees, as the compass type counts it: clockwise
        /// from north, counter-clockwise from north (NonClockwise1) or counter-clockwise from
        /// south (NonClockwise2); always from 0 up to 360.
        /// </summary>
        public static double ConvertAngleToCompassType(double azimuth, CompassAzimuthType azimuthType)
        {
            var converted = azimuthType == CompassAzimuthType.NonClockwise1 ? -azimuth
                : azimuthType == CompassAzimuthType.NonClockwise2 ? 180 - azimuth
                : azimuth;
            converted %= 360;
            return converted < 0 ? converted + 360 : converted;
        }

        /// <summary>
        /// How the boundary's compass counts azimuths, by its block.
        /// </summary>
        public static CompassAzimuthType GetAzimuthType(Database db, Transaction tr, LayoutBoundary boundary)
        {
            var compasses = GetCompasses(db, tr).ToList();
            var compass = compasses.FirstOrDefault(c => AcadAttributesWorker.GetValue(c.ObjectId, AttributeNames.InstanceId, tr) == boundary.CompassInstanceId) ?? compasses.FirstOrDefault();
            return compass == null ? CompassAzimuthType.Clockwise
                : compass.Name.Equals(BlockNames.CompassNonClockwise1, StringComparison.OrdinalIgnoreCase) ? CompassAzimuthType.NonClockwise1
                : compass.Name.Equals(BlockNames.CompassNonClockwise2, StringComparison.OrdinalIgnoreCase) ? CompassAzimuthType.NonClockwise2
                : CompassAzimuthType.Clockwise;
        }

        private static System.Collections.Generic.IEnumerable<BlockReference> GetCompasses(Database db, Transaction tr)
        {
            return db.GetEntities<BlockReference>(tr).Where(r => BlockNamesOfCompasses.Contains(r.Name, StringComparer.OrdinalIgnoreCase));
        }

        private static double ToDegrees(double radians)
        {
            return radians * 180 / Math.PI;
        }
    }
}
