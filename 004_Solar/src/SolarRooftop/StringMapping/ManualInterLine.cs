/*
 * Holds one manually drawn line between two block references: their ids and objects, the user's
 * polyline with its start and end points, an optional polarity point, and a check for whether a
 * block is one of the two ends.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;

namespace SolarRooftop.StringMapping
{
    internal class ManualInterLine
    {
        public ManualInterLine()
        {
            StartId = ObjectId.Null;
            EndId = ObjectId.Null;
        }

        #region Public Properties

        public RibbonStringInfo StringInfo { get; set; }
        public ObjectId StartId { get; set; }
        public ObjectId EndId { get; set; }
        public BlockReference StartBR { get; set; }
        public BlockReference EndBR { get; set; }
        public Polyline UserPolyline { get; set; }
        public Point3d StartUserPolyline { get; set; }

        public Point3d EndUserPolyline { get; set; }

        /// <summary>
        /// Nullable, so a line with no polarity point needs no sentinel value.
        /// </summary>
        public Point3d? StartPolarityPnt { get; set; }
        #endregion

        #region Public Function
        public bool ContainsBR(BlockReference blockReference)
        {
            // True when the given block is either end, using the == operator of BlockReference.
            return StartBR == blockReference || EndBR == blockReference;
        }
        #endregion
    }
}
