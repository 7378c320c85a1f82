/*
 * Replaces one module, or a grid of them, through the shared instance copier, which calls Copy
 * once for each master and target pair. Copy finds both modules among the drawing's modules and
 * builds the master's module block, in its west or east form to match the target's solution. It
 * places that block with the target's layer and transform and copies over the target's attributes,
 * except the module id and instance id. The target is then erased, and its layout boundary swaps
 * the old instance id for the new one.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.InstanceEditing;
using SolarRooftop.Builders;

namespace SolarRooftop.InstanceEditing
{
    /// <summary>
    /// Replaces modules of a rooftop layout by copies of another: the copy is the other's module,
    /// and stands where the replaced one stood, facing its way, in its boundary.
    /// </summary>
    public static class ModuleReplacer
    {
        public static void ReplaceSingle(Document doc)
        {
            InstanceCopier.ReplaceSingle(doc, SolarEntityType.SolarModule, Copy);
        }

        public static void ReplaceGrid(Document doc)
        {
            InstanceCopier.ReplaceGrid(doc, SolarEntityType.SolarModule, Copy);
        }

        /// <summary>
        /// Returns Fail when either id is not a module in the drawing, and Retry when the given
        /// instance id is already in use, before anything is changed.
        /// </summary>
        private static CopierStatus Copy(ObjectId masterId, ObjectId targetId, string instanceId, Database db, Transaction tr)
        {
            var modules = ModuleInstance.GetFromDrawing(db, tr, false);
            var master = modules.Find(m => m.ObjectId == masterId);
            var target = modules.Find(m => m.ObjectId == targetId);
            if (master == null || target == null)
            {
                return CopierStatus.Fail;
            }

            // The new instance id must be unique among modules, because the boundary and the Guid
            // attribute identify an instance by it.
            if (modules.Any(m => m.InstanceId == instanceId))
            {
                return CopierStatus.Retry;
            }

            var old = (BlockReference)tr.GetObject(targetId, OpenMode.ForWrite);
            var solution = AcadAttributesWorker.GetValue(targetId, ESolarAttrKeys.SolutionType, tr);
            // The target's solution type decides the block's orientation flag: a target tagged
            // West gets the west form of the master's module.
            var block = RegenerateModuleBlocks.GetOrCreateBlock(master.GetModule(tr), false, solution == SolutionType.West.ToString(), db, tr);
            // Made at the origin, then moved by the old reference's transform, so position,
            // rotation and scale all match the replaced module.
            var copy = new BlockReference(new Point3d(), block);
            copy.SetDatabaseDefaults(db);
            copy.LayerId = old.LayerId;
            copy.TransformBy(old.BlockTransform);
            var id = copy.AddToDatabase(db, tr);
            var keys = new[] { ESolarAttrKeys.EntityType, ESolarAttrKeys.Angle, ESolarAttrKeys.SolutionType, ESolarAttrKeys.ContainerName, AttributeNames.SolarBoundaryOwnerId };
            // All attributes are read from the target before it is erased below; a missing one
            // becomes an empty string, so every key is still written.
            var values = keys.Select(k => new AcadAttribute(k, AcadAttributesWorker.GetValue(targetId, k, tr) ?? string.Empty)).ToList();
            values.Add(new AcadAttribute(ESolarAttrKeys.ModuleId, master.ModuleId));
            values.Add(new AcadAttribute(ESolarAttrKeys.Guid, instanceId));
            id.AddValues(values, tr);
            // Erased only after its layer, transform and attributes have been taken over.
            old.Erase();
            // Boundaries keep lists of instance ids, so the boundary that owned the target now
            // lists the copy; a target with no boundary found is skipped.
            LayoutBoundary.Find(db, tr, target.SolarBoundaryOwnerId)?.ReplaceInstance(target.InstanceId, instanceId, tr);
            return CopierStatus.Success;
        }
    }
}
