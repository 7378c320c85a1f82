/*
 * Adds Database helpers that work inside the caller's open transaction: one collects model-space
 * entities of a given type, the other adds an entity through AcadUtility.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core
{
    public static class DatabaseExtension
    {
        /// <summary>
        /// The entities of model space of the given class.
        /// </summary>
        public static List<T> GetEntities<T>(this Database db, Transaction tr) where T : Entity
        {
            // Opens every object of model space for read and keeps only those that are T, e.g.
            // with T = Polyline3d, lines and block references are skipped.
            var result = new List<T>();
            var blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            var modelSpace = (BlockTableRecord)tr.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);
            foreach (ObjectId id in modelSpace)
            {
                if (tr.GetObject(id, OpenMode.ForRead) is T entity)
                {
                    result.Add(entity);
                }
            }

            return result;
        }

        public static ObjectId AddToDatabase(this Database db, Entity entity, Transaction tr)
        {
            return AcadUtility.AddToDatabase(entity, db, tr);
        }
    }
}
