/*
 * Plugs a rack copy routine into InstanceCopier for both single and grid replacement. Copy builds
 * a new rack from the master at the target's transform and boundary, swaps the target's piles for
 * new ones, and tells the boundary about the new instance id.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Geo.Geometry;
using Solar.Core;
using Solar.Core.InstanceEditing;
using SolarLayout.Builder.PilesBuilders;

namespace SolarLayout.InstanceEditing
{
    /// <summary>
    /// Replaces rack instances of a ground layout by copies of another: the copy has the other's
    /// rack, tilt and omitted modules, and stands where the replaced one stood, in its boundary,
    /// on piles of its own.
    /// </summary>
    public static class RackReplacer
    {
        public static void ReplaceSingle(Document doc)
        {
            InstanceCopier.ReplaceSingle(doc, SolarEntityType.SolarRack, Copy);
        }

        public static void ReplaceGrid(Document doc)
        {
            InstanceCopier.ReplaceGrid(doc, SolarEntityType.SolarRack, Copy);
        }

        private static CopierStatus Copy(ObjectId masterId, ObjectId targetId, string instanceId, Database db, Transaction tr)
        {
            var racks = RackInstance.GetFromDrawing(db, tr, false);
            var master = racks.Find(r => r.ObjectId == masterId);
            var target = racks.Find(r => r.ObjectId == targetId);
            // The master and the target must both be racks of the drawing; otherwise the result is
            // Fail.
            if (master == null || target == null)
            {
                return CopierStatus.Fail;
            }

            // An instance id already held by a rack gives Retry and changes nothing.
            if (racks.Any(r => r.InstanceId == instanceId))
            {
                return CopierStatus.Retry;
            }

            // The transform is read before the target is erased, and it places the copy where the
            // target stood.
            var transform = ((BlockReference)tr.GetObject(targetId, OpenMode.ForRead)).BlockTransform;
            var copy = RackInstance.Create(master.Rack, master.Pitch, transform, target.SolarBoundaryOwnerId, db, tr, instanceId);
            // The copy leaves out the same modules as the master.
            copy.SetOmitModules(master.OmittedModules, db, tr);
            // A pile belongs to a rack through its RackInstanceOwnerId attribute, and only the
            // target's piles are erased.
            foreach (var pile in EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarPile, db, tr)
                .Where(p => AcadAttributesWorker.GetValue(p.ObjectId, AttributeNames.RackInstanceOwnerId, tr) == target.InstanceId))
            {
                tr.GetObject(pile.ObjectId, OpenMode.ForWrite).Erase();
            }

            target.Erase(tr);
            var pilesBuilder = new PilesBuilder(db, tr);
            // Pile blocks are made for the master's rack before piles are built at the copy's
            // position, with the target's transform and boundary.
            pilesBuilder.CreateBlocks(new List<Rack> { master.Rack }, false);
            var position = ((BlockReference)tr.GetObject(copy.ObjectId, OpenMode.ForRead)).Position;
            pilesBuilder.Build(copy, new Vertex(position.X, position.Y, position.Z), transform, target.SolarBoundaryOwnerId, false);
            // The boundary, when found, swaps the old instance id for the new one; a missing
            // boundary is skipped.
            LayoutBoundary.Find(db, tr, target.SolarBoundaryOwnerId)?.ReplaceInstance(target.InstanceId, copy.InstanceId, tr);
            return CopierStatus.Success;
        }
    }
}
