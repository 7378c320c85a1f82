using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Newtonsoft.Json;

namespace Solar.Core
{
    /// <summary>
    /// A module standing on its own in model space, as a rooftop layout places it: a reference
    /// to its module's block, carrying the values BuilderHelper.CreateContainerItem writes and the
    /// boundary it belongs to.
    /// </summary>
    public class ModuleInstance
    {
        private ModuleInstance(ObjectId objectId, string instanceId, string moduleId, string boundaryId)
        {
            ObjectId = objectId;
            InstanceId = instanceId;
            ModuleId = moduleId;
            SolarBoundaryOwnerId = boundaryId;
        }

        public ObjectId ObjectId { get; }

        public string InstanceId { get; }

        /// <summary>
        /// The catalogue id of its module.
        /// </summary>
        public string ModuleId { get; }

        public string SolarBoundaryOwnerId { get; }

        /// <summary>
        /// Null when the entity is not a module.
        /// </summary>
        public static ModuleInstance CreateFromEntity(ObjectId id, Transaction tr)
        {
            if (!(tr.GetObject(id, OpenMode.ForRead) is BlockReference) || AcadAttributesWorker.GetValue(id, ESolarAttrKeys.EntityType, tr) != SolarEntityType.SolarModule)
            {
                return null;
            }

            return new ModuleInstance(id,
                AcadAttributesWorker.GetValue(id, ESolarAttrKeys.Guid, tr),
                AcadAttributesWorker.GetValue(id, ESolarAttrKeys.ModuleId, tr),
                AcadAttributesWorker.GetValue(id, AttributeNames.SolarBoundaryOwnerId, tr));
        }

        /// <summary>
        /// The modules of model space; with onlyVisible, those on layers that are off or frozen
        /// are left out.
        /// </summary>
        public static List<ModuleInstance> GetFromDrawing(Database db, Transaction tr, bool onlyVisible)
        {
            return EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarModule, db, tr)
                .Where(m => !onlyVisible || m.IsVisible(tr))
                .Select(m => CreateFromEntity(m.ObjectId, tr))
                .ToList();
        }

        /// <summary>
        /// Orders the modules as they are read in plan: rows from the top down, each from left to
        /// right. Modules whose centres lie within half a module's height of a row's first one
        /// are in that row.
        /// </summary>
        public static void SortModules(List<ModuleInstance> modules, Transaction tr)
        {
            var placed = modules.Select(m => (Module: m, Box: ((Entity)tr.GetObject(m.ObjectId, OpenMode.ForRead)).GetGeometricExtents()))
                .Select(m => (m.Module, Center: m.Module.GetCenter(tr), Height: m.Box.MaxPoint.Y - m.Box.MinPoint.Y))
                .OrderByDescending(m => m.Center.Y)
                .ToList();
            var sorted = new List<ModuleInstance>();
            while (placed.Count > 0)
            {
                var first = placed[0];
                var row = placed.Where(m => first.Center.Y - m.Center.Y < Math.Max(first.Height, m.Height) / 2).ToList();
                sorted.AddRange(row.OrderBy(m => m.Center.X).Select(m => m.Module));
                placed = placed.Except(row).ToList();
            }

            modules.Clear();
            modules.AddRange(sorted);
        }

        /// <summary>
        /// The module its block was made from.
        /// </summary>
        public Module GetModule(Transaction tr)
        {
            var block = ((BlockReference)tr.GetObject(ObjectId, OpenMode.ForRead)).BlockTableRecord;
            return JsonConvert.DeserializeObject<Module>(AcadAttributesWorker.GetValue(block, AttributeNames.SerializableInfo, tr));
        }

        public Point3d GetCenter(Transaction tr)
        {
            return ((Entity)tr.GetObject(ObjectId, OpenMode.ForRead)).GetCenter();
        }
    }
}
