using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Solar.Standalone.Utilities;

namespace Solar.Core.InstanceEditing
{
    /// <summary>
    /// Makes the copy of the master in the target's place under the instance id; Retry when the
    /// id is already used, Fail when the two cannot be copied.
    /// </summary>
    public delegate CopierStatus InstanceCopy(ObjectId master, ObjectId target, string instanceId, Database db, Transaction tr);

    /// <summary>
    /// Copies an instance (a rack or a module) the user picks onto the places of others, which
    /// it replaces. Each copy is made under a new instance id and tells how it went; the copying
    /// strategy says whether to go on. Nothing is kept when the user cancels.
    /// </summary>
    public static class InstanceCopier
    {
        /// <summary>
        /// Replaces the one instance the user picks after the master.
        /// </summary>
        public static void ReplaceSingle(Document doc, SolarEntityType type, InstanceCopy copy)
        {
            Replace(doc, type, new ReplaceCopierStrategy(false), copy, (master, tr) =>
            {
                var target = Select(doc, Prompts.SelectInstanceToReplace, type);
                return target.IsNull ? null : new List<ObjectId> { target };
            });
        }

        /// <summary>
        /// Replaces each instance whose centre lies in the rectangle of two corners the user
        /// gives, the rectangle lying along the master's compass.
        /// </summary>
        public static void ReplaceGrid(Document doc, SolarEntityType type, InstanceCopy copy)
        {
            Replace(doc, type, new ReplaceCopierStrategy(true), copy, (master, tr) =>
            {
                var first = doc.Editor.GetPoint(new PromptPointOptions(Prompts.SelectGridFirstCorner));
                if (first.Status != PromptStatus.OK)
                {
                    return null;
                }

                var second = doc.Editor.GetPoint(new PromptPointOptions(Prompts.SelectGridOppositeCorner) { BasePoint = first.Value, UseBasePoint = true });
                if (second.Status != PromptStatus.OK)
                {
                    return null;
                }

                var db = doc.Database;
                var radians = Compass.GetAngleFromBlockRef(db, tr, (BlockReference)tr.GetObject(master, OpenMode.ForRead), true) * Math.PI / 180;
                Point3d Along(Point3d p) => new Point3d(p.X * Math.Cos(radians) + p.Y * Math.Sin(radians), -p.X * Math.Sin(radians) + p.Y * Math.Cos(radians), 0);
                var firstCorner = Along(first.Value);
                var secondCorner = Along(second.Value);
                return EntitySelector.GetSolarEntitiesByType<BlockReference>(type, db, tr)
                    .Where(r => r.ObjectId != master)
                    .Where(r =>
                    {
                        var center = Along(r.GetCenter());
                        return center.X >= Math.Min(firstCorner.X, secondCorner.X) && center.X <= Math.Max(firstCorner.X, secondCorner.X) && center.Y >= Math.Min(firstCorner.Y, secondCorner.Y) && center.Y <= Math.Max(firstCorner.Y, secondCorner.Y);
                    })
                    .Select(r => r.ObjectId)
                    .ToList();
            });
        }

        private static void Replace(Document doc, SolarEntityType type, ICopierStrategy strategy, InstanceCopy copy, Func<ObjectId, Transaction, List<ObjectId>> getTargets)
        {
            var master = Select(doc, Prompts.SelectInstanceToCopy, type);
            if (master.IsNull)
            {
                return;
            }

            var db = doc.Database;
            using (doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var targets = getTargets(master, tr);
                if (targets == null)
                {
                    return;
                }

                foreach (var target in targets)
                {
                    CopierStatus status;
                    do
                    {
                        status = target == master ? CopierStatus.Fail : copy(master, target, GuidTool.GenGuid(), db, tr);
                    }
                    while (status == CopierStatus.Retry && strategy.ShouldContinue(status));

                    if (status == CopierStatus.Fail)
                    {
                        Logger.Error(ErrorMessages.NoSelection);
                    }

                    if (!strategy.ShouldContinue(status))
                    {
                        break;
                    }
                }

                if (strategy.ShouldRemoveOld())
                {
                    tr.GetObject(master, OpenMode.ForWrite).Erase();
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// Null when the user cancels, presses Enter or picks no instance of the kind, which is
        /// told.
        /// </summary>
        private static ObjectId Select(Document doc, string prompt, SolarEntityType type)
        {
            var options = new PromptEntityOptions(prompt);
            options.SetRejectMessage(ErrorMessages.NoSelection);
            options.AddAllowedClass(typeof(BlockReference), true);
            var result = doc.Editor.GetEntity(options);
            if (result.Status != PromptStatus.OK)
            {
                return ObjectId.Null;
            }

            using (var tr = doc.TransactionManager.StartTransaction())
            {
                if (AcadAttributesWorker.GetValue(result.ObjectId, AttributeNames.SolarEntityType, tr) != type)
                {
                    Logger.Error(ErrorMessages.NoSelection);
                    return ObjectId.Null;
                }
            }

            return result.ObjectId;
        }
    }
}
