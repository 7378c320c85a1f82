using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core
{
    public static class EntitySelector
    {
        /// <summary>
        /// The entities of model space of the given class that carry the given solar type.
        /// </summary>
        public static List<T> GetSolarEntitiesByType<T>(SolarEntityType type, Database db, Transaction tr) where T : Entity
        {
            var result = new List<T>();
            foreach (var entity in db.GetEntities<T>(tr))
            {
                if (new AcadEntity(entity.ObjectId, db, tr).SolarEntityType == type)
                {
                    result.Add(entity);
                }
            }

            return result;
        }
    }
}
