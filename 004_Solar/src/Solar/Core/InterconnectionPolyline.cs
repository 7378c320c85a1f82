/*
 * Holds an AutoCAD polyline together with the object ids of the two modules it joins and an
 * elevation, all set once by the constructor.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core
{
    public class InterconnectionPolyline
    {
        /// <summary>
        /// Readonly fixes only this reference; the Polyline entity itself can still be edited
        /// through it.
        /// </summary>
        public readonly Polyline Polyline;
        public readonly ObjectId StartModuleID;
        public readonly ObjectId EndModuleID;
        public readonly double Elevation;

        public InterconnectionPolyline(Polyline polyline, ObjectId startModuleID, ObjectId endModuleID, double elevation)
        {
            Polyline = polyline;
            StartModuleID = startModuleID;
            EndModuleID = endModuleID;
            Elevation = elevation;
        }
    }

}
