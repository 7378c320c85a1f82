/*
 * Lets the user pick a point and places a civil block there: the civil type chooses the block
 * name, and the block definition is made on the spot if the drawing lacks it. The layer is made
 * first, then the reference is set on it, scaled evenly by the size, added, and tagged with the
 * civil type as an attribute, all in one transaction under a document lock. If the user gives no
 * point, nothing is written.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.Constants;

namespace SolarRooftop
{
    /// <summary>
    /// Inserts the block of a civil type at the point the user gives, scaled to the given size,
    /// on its civil layer and marked with its civil type.
    /// </summary>
    public class CivilDrawBlockRef
    {
        /// <summary>
        /// Document whose editor asks for the point and whose database receives the block, layer
        /// and attribute.
        /// </summary>
        private readonly Document _doc;
        private readonly LayerInfoItem _layerInfo;
        /// <summary>
        /// Uniform scale for all three axes; a block of unit size comes out this many drawing units
        /// across.
        /// </summary>
        private readonly double _size;
        private readonly string _message;
        private readonly string _civilType;

        public CivilDrawBlockRef(Document doc, LayerInfoItem layerInfo, double size, string message, string civilType)
        {
            _doc = doc;
            _layerInfo = layerInfo;
            _size = size;
            _message = message;
            _civilType = civilType;
        }

        public void Execute()
        {
            // AllowNone lets Enter end the prompt; that gives status None, which is treated like a
            // cancel below.
            var result = _doc.Editor.GetPoint(new PromptPointOptions(_message) { AllowNone = true });
            if (result.Status != PromptStatus.OK)
            {
                return;
            }

            var db = _doc.Database;
            // The lock is needed because the command may run from a modeless context; it is held
            // until the transaction commits.
            using (_doc.LockDocument())
            using (var tr = _doc.TransactionManager.StartTransaction())
            {
                // Ensures the layer exists before the reference is assigned to it by name two
                // lines below.
                _layerInfo.Create(db, tr);
                // The reference is built at the picked point against the block's id; GetBlock adds
                // the definition first when it is missing.
                var reference = new BlockReference(result.Value, GetBlock(GetBlockName(_civilType), db, tr));
                reference.SetDatabaseDefaults(db);
                reference.Layer = _layerInfo.Name;
                reference.ScaleFactors = new Scale3d(_size);
                // The attribute is written only after the reference has an id in the database.
                var id = reference.AddToDatabase(db, tr);
                AcadAttributesWorker.AddValue(id, new AcadAttribute(AttributeNames.CivilEntityType, _civilType), tr);
                tr.Commit();
            }
        }

        /// <summary>
        /// Maps a civil type to its block name; any value not listed, null included, falls back to
        /// the utility poles block.
        /// </summary>
        private static string GetBlockName(string civilType)
        {
            switch (civilType)
            {
                case CivilEntityType.Bollards:
                    return BlockNames.CivilBollards;
                case CivilEntityType.GateMan:
                    return BlockNames.CivilGateMan;
                case CivilEntityType.GateVehicle:
                    return BlockNames.CivilGateVehicle;
                case CivilEntityType.UtilityPoles:
                default:
                    return BlockNames.CivilUtilityPoles;
            }
        }

        /// <summary>
        /// A drawing that lacks the block gets a unit square centred on the insertion point in its
        /// place.
        /// </summary>
        private static ObjectId GetBlock(string name, Database db, Transaction tr)
        {
            // Opened for write even when the block exists, so that Add can be called in the same
            // pass when it does not.
            var blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
            if (blockTable.Has(name))
            {
                return blockTable[name];
            }

            // The new definition takes the looked-up name, so later calls find it by Has and reuse
            // it.
            var block = new BlockTableRecord { Name = name };
            var id = blockTable.Add(block);
            tr.AddNewlyCreatedDBObject(block, true);
            // The square has colour ByLayer, so it shows in the colour of the layer the reference
            // is placed on.
            var square = EntityConstructor.CreatePolylineRectangle(new Point3d(0, 0, 0), 1, 1, AcadColors.ByLayer);
            block.AppendEntity(square);
            tr.AddNewlyCreatedDBObject(square, true);
            return id;
        }
    }
}
