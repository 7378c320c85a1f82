/*
 * Wraps a cable trench, found in the drawing as a 3D polyline marked with the Trench entity type.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core
{
    /// <summary>
    /// A cable trench, drawn by the 3D polyline of its main line.
    /// </summary>
    public class Trench
    {
        /// <summary>
        /// Only the id is kept; GetMainEntity opens the polyline again, for read only, in whichever
        /// transaction it is given.
        /// </summary>
        private readonly ObjectId _mainLine;

        private Trench(ObjectId mainLine)
        {
            _mainLine = mainLine;
        }

        public static List<Trench> GetFromDrawing(Database db, Transaction tr)
        {
            return EntitySelector.GetSolarEntitiesByType<Polyline3d>(SolarEntityType.Trench, db, tr).Select(p => new Trench(p.ObjectId)).ToList();
        }

        public Polyline3d GetMainEntity(Transaction tr)
        {
            return (Polyline3d)tr.GetObject(_mainLine, OpenMode.ForRead);
        }
    }
}
