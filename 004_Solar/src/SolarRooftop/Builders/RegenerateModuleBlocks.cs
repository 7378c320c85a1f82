using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Newtonsoft.Json;
using Solar.Core;
using Solar.Standalone;

namespace SolarRooftop.Builders
{
    /// <summary>
    /// The block a module is drawn with is a face of the module's size, its left end on the
    /// origin, its long side along X and centred across it on the X axis. The block keeps the
    /// module it was made from.
    /// </summary>
    public static class RegenerateModuleBlocks
    {
        /// <summary>
        /// Makes each module block of the drawing again from its module as the catalogue holds it
        /// now, or as the block kept it when the catalogue no longer has it. The module references
        /// already placed then show the new blocks.
        /// </summary>
        public static void Regenerate(Document doc)
        {
            var storage = StorageContainer.Load();
            var db = doc.Database;
            using (doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                foreach (ObjectId id in blockTable)
                {
                    var moduleId = AcadAttributesWorker.GetValue(id, AttributeNames.SolarModuleId, tr);
                    if (moduleId == null)
                    {
                        continue;
                    }

                    var module = storage.Modules.FirstOrDefault(m => m.DatabaseId == moduleId)
                        ?? JsonConvert.DeserializeObject<Module>(AcadAttributesWorker.GetValue(id, AttributeNames.SerializableInfo, tr));
                    Draw((BlockTableRecord)tr.GetObject(id, OpenMode.ForWrite), module, tr);
                }

                tr.Commit();
            }

            doc.Editor.Regen();
        }

        /// <summary>
        /// The module's block of the given form, made when the drawing has none yet.
        /// </summary>
        public static ObjectId GetOrCreateBlock(Module module, bool beautify, bool isWest, Database db, Transaction tr)
        {
            var name = module.GetBlockName(beautify, isWest);
            var blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
            if (blockTable.Has(name))
            {
                return blockTable[name];
            }

            var block = new BlockTableRecord { Name = name };
            var id = blockTable.Add(block);
            tr.AddNewlyCreatedDBObject(block, true);
            Draw(block, module, tr);
            return id;
        }

        private static void Draw(BlockTableRecord block, Module module, Transaction tr)
        {
            foreach (ObjectId id in block)
            {
                tr.GetObject(id, OpenMode.ForWrite).Erase();
            }

            var length = InDrawingUnits(module, module.Length);
            var width = InDrawingUnits(module, module.Width);
            var face = new Face(new Point3d(0, -width / 2, 0), new Point3d(length, -width / 2, 0), new Point3d(length, width / 2, 0), new Point3d(0, width / 2, 0), true, true, true, true);
            face.Layer = "0";
            block.AppendEntity(face);
            tr.AddNewlyCreatedDBObject(face, true);
            block.ObjectId.AddValues(new List<AcadAttribute>
            {
                new AcadAttribute(AttributeNames.SolarModuleId, module.DatabaseId),
                new AcadAttribute(AttributeNames.SerializableInfo, JsonConvert.SerializeObject(module)),
            }, tr);
        }

        private static double InDrawingUnits(Module module, double size)
        {
            return VSUnitsconverter.ConvertMMUnrounded(module.UnitsSettings.ConvertToMMUnrounded(size), DrawingUnitsManager.CurrentUnits);
        }
    }
}
