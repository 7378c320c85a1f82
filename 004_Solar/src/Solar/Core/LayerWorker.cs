/*
 * Creates, finds and edits AutoCAD layer table records, mostly through static helpers that work
 * inside a transaction the caller supplies. Most of these helpers go through GetLayer, which
 * returns null when the database, the transaction or the layer is missing, so callers quietly do
 * nothing in that case. The instance methods lock the active document, start their own transaction
 * and hand off to the static helpers. Only ChangeVisibleState and ChangeFrozenState commit their
 * transaction. The LayerInfoItem overload of CreateLayer settles the linetype first and then calls
 * the general overload.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Solar.Core.Extensions;
using Solar.Standalone.Core.Interfaces.Repositories;
using Solar.Standalone.GlobalTypes.Colors;
using System.Collections.Generic;

namespace Solar.Core {
    public class LayerWorker : ILayerWorker {
        public LayerWorker() {
        }

        /// <summary>
        /// The class keeps no state, so this shared instance behaves the same as any instance made
        /// with the public constructor.
        /// </summary>
        public static readonly LayerWorker Instance = new LayerWorker();

        /// <summary>
        /// An empty linetype name, or one that LoadLineType reports it could not load, falls back
        /// to "Continuous". makeAvailable is always true here, so the resulting layer is always
        /// unlocked.
        /// </summary>
        public static ObjectId CreateLayer(LayerInfoItem layerInfoItem, Database database, Transaction trans) {
            string lineType = layerInfoItem.LineType;
            if (string.IsNullOrEmpty(lineType)) {
                lineType = "Continuous";
            } else if (!lineType.LoadLineType(database, trans)) {
                lineType = "Continuous";
            }

            // Only the construction source layer has its colour overwritten when the layer already
            // exists. Every other existing layer keeps its current colour.
            var forceColorIfExists = new List<string> {
                ProjectDataLayers.CONSTRUCTION
            }.Contains(layerInfoItem.SourceName) ;

            return CreateLayer(layerInfoItem.Name, layerInfoItem.AcadColor ,lineType, true, database, trans, forceColorIfExists, layerInfoItem.LineWeight);
        }

        /// <summary>
        /// For an existing layer, the linetype and lineweight arguments are ignored, and the colour
        /// changes only when forceColorIfExists is set. For a new layer, the colour, the linetype
        /// (if it exists) and the lineweight are all applied.
        /// </summary>
        public static ObjectId CreateLayer(string layerName, Color layerColor, string linetypeName, bool makeAvailable, Database database, Transaction trans, bool forceColorIfExists = false, LineWeight lineWeight = LineWeight.LineWeight009) {
            ObjectId layerId;
            LayerTableRecord ltr;
            var lt = (LayerTable)trans.GetObject(database.LayerTableId, OpenMode.ForWrite);
            
            if (lt.Has(layerName)) {
                // The extra flags open the record even if it is erased or sits on a locked layer,
                // so the write does not fail.
                ltr = (LayerTableRecord)trans.GetObject(lt[layerName], OpenMode.ForWrite, true, true);
                layerId = ltr.ObjectId;

                // Layer table lookup ignores case. A request for "Solar" can therefore match an
                // existing "solar", and this line renames it to the requested spelling.
                if (ltr.Name != layerName) {
                    ltr.Name = layerName;
                }

                if (forceColorIfExists) {
                    ltr.Color = layerColor;
                }
            }
            else {
                ltr = new LayerTableRecord {
                    Name = layerName,
                    Color = layerColor
                };

                layerId = lt.Add(ltr);
                // Registers the new record with the transaction so it is committed or aborted
                // together with it.
                trans.AddNewlyCreatedDBObject(ltr, true);

                var ltt = (LinetypeTable)trans.GetObject(database.LinetypeTableId, OpenMode.ForWrite, false, true);

                // If the linetype is not in the table, the new layer keeps the default linetype of
                // a new record.
                if (ltt.Has(linetypeName)) {
                    ltr.LinetypeObjectId = ltt[linetypeName];
                }

                ltr.LineWeight = lineWeight;
            }

            // This only unlocks the layer; it does not turn it on or thaw it.
            if (makeAvailable) {
                ltr.IsLocked = false;
            }

            return layerId;
        }

        /// <summary>
        /// Wraps the byte in a Transparency value and delegates, so both overloads do nothing for a
        /// missing layer.
        /// </summary>
        public static void SetTransparency(string name, byte transparency, Database database, Transaction trans) {
            SetTransparency(name, new Transparency(transparency), database, trans);
        }

        public static void SetTransparency(string name, Transparency transparency, Database database, Transaction trans) {
            var layer = GetLayer(name, database, trans);

            if (layer == null)
                return;

            layer.Transparency = transparency;
            layer.Color = layer.Color;
        }

        public static void RemoveLayer(string name, Database database, Transaction trans) {
            if (trans.GetObject(database.LayerTableId, OpenMode.ForRead) is LayerTable lt && lt.Has(name)) {
                var id = lt[name];
                var ids = new ObjectIdCollection { id };
                // Purge removes from the collection every id that is still referenced. An empty
                // collection therefore means the layer is in use and must stay.
                database.Purge(ids);

                if (ids.Count == 0)
                    return;

                GetLayer(name, database, trans)?.Erase();
            }
        }

        /// <summary>
        /// Unlocks every layer in the table except xref-dependent ones, which are skipped.
        /// </summary>
        public static void UnlockLayers(Database database, Transaction trans) {
            var lt = (LayerTable)trans.GetObject(database.LayerTableId, OpenMode.ForWrite, true, true);

            foreach (ObjectId id in lt) {
                var ltr = (LayerTableRecord)trans.GetObject(id, OpenMode.ForWrite, true, true);

                if(ltr.IsDependent)
                    continue;

                ltr.IsLocked = false;
            }
        }

        /// <summary>
        /// Both the table and the record are opened for write, even for callers that only read a
        /// property.
        /// </summary>
        public static LayerTableRecord GetLayer(string name, Database database, Transaction trans) {
            if (database == null || trans == null)
                return null;

            var lt = (LayerTable)trans.GetObject(database.LayerTableId, OpenMode.ForWrite, true, true);

            return lt.Has(name)
                ? (LayerTableRecord)trans.GetObject(lt[name], OpenMode.ForWrite, true, true)
                : null;
        }

        public static void TurnOffLayer(string name, Database database, Transaction trans) {
            var layer = GetLayer(name, database, trans);

            if (layer != null)
                layer.IsOff = true;
        }

        public static void TurnOnLayer(string name, Database database, Transaction trans) {
            var layer = GetLayer(name, database, trans);

            if (layer != null)
                layer.IsOff = false;
        }

        /// <summary>
        /// If there is no active document, the null-conditional chain leaves trans null, GetLayer
        /// returns null, and the call does nothing.
        /// </summary>
        public void ChangeVisibleState(string layerName, bool isOff) {
            var doc = AcadUtility.ActiveDocument;

            using (doc?.LockDocument()) {
                using (var trans = doc?.Database?.TransactionManager?.StartTransaction()) {
                    var layer = GetLayer(layerName, doc?.Database, trans);

                    if (layer != null)
                        layer.IsOff = isOff;

                    trans?.Commit();
                }
            }
        }

        public void ChangeFrozenState(string layerName, bool isFrozen) {
            var doc = AcadUtility.ActiveDocument;

            using (doc?.LockDocument()) {
                using (var trans = doc?.Database?.TransactionManager?.StartTransaction()) {
                    var layer = GetLayer(layerName, doc?.Database, trans);

                    if (layer != null ) {
                        // A layer that is current cannot be frozen, so the current layer is moved
                        // to "0" first. Layer "0" itself is left current and keeps its state.
                        if (doc?.Database?.Clayer == layer.ObjectId && layerName != "0")
                            SetCurrentLayer("0", doc?.Database, trans);

                        // Checked again because the layer may still be current, either because it
                        // is "0" itself or because SetCurrentLayer did not switch. In that case
                        // the freeze request is silently ignored, so freezing the current layer
                        // "0" has no effect.
                        if (doc?.Database?.Clayer != layer.ObjectId)
                            layer.IsFrozen = isFrozen;
                    }

                    trans?.Commit();
                }
            }
        }

        /// <summary>
        /// The transaction is never committed, so it is discarded on dispose. A missing layer and a
        /// layer that is not frozen both return false.
        /// </summary>
        public bool IsFrozen(string layerName) {
            var doc = AcadUtility.ActiveDocument;

            using (doc?.LockDocument()) {
                using (var trans = doc?.Database?.TransactionManager?.StartTransaction()) {
                    var layer = GetLayer(layerName, doc?.Database, trans);

                    if (layer != null)
                        return layer.IsFrozen;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns -1 when there is no active document or the layer does not exist.
        /// </summary>
        public long GetHandleId(string layerName) {
            var doc = AcadUtility.ActiveDocument;

            using (doc?.LockDocument()) {
                using (var trans = doc?.Database?.TransactionManager?.StartTransaction()) {
                    var layer = GetLayer(layerName, doc?.Database, trans);

                    if (layer != null)
                        return layer.Handle.Value;
                }
            }

            return -1;
        }

        public bool LayerExists(string layerName) {
            var doc = AcadUtility.ActiveDocument;

            using (doc?.LockDocument()) {
                using (var trans = doc?.Database?.TransactionManager?.StartTransaction()) {
                    return LayerExists(layerName, doc?.Database, trans);
                }
            }
        }

        /// <summary>
        /// Returns false rather than throwing when either the database or the transaction is null.
        /// </summary>
        public static bool LayerExists(string layerName, Database database, Transaction trans) {
            if (database == null || trans == null)
                return false;

            using (var lt = (LayerTable)trans.GetObject(database.LayerTableId, OpenMode.ForRead)) {
                return lt.Has(layerName);
            }
        }

        /// <summary>
        /// Starts its own read-only transaction, which is never committed. Xref-dependent layers
        /// are left out, and a null database gives an empty list.
        /// </summary>
        public static List<string> GetLayersNames(Database database) {
            var layerNames = new List<string>();

            if (database == null)
                return layerNames;

            using (var trans = database.TransactionManager.StartTransaction()) {
                foreach (ObjectId id in (LayerTable)trans.GetObject(database.LayerTableId, OpenMode.ForRead)) {
                    var layer = (LayerTableRecord)trans.GetObject(id, OpenMode.ForRead);

                    if(layer.IsDependent)
                        continue;

                    layerNames.Add(layer.Name);
                }
            }

            return layerNames;
        }

        /// <summary>
        /// Does nothing when the layer is missing or already current. Otherwise it thaws the layer
        /// before making it current, because a frozen layer cannot be current.
        /// </summary>
        public static void SetCurrentLayer(string name, Database database, Transaction trans) {
            if (database == null || trans == null)
                return;

            if (!(trans.GetObject(database.LayerTableId, OpenMode.ForRead) is LayerTable lt))
                return;

            if (!lt.Has(name))
                return;

            if (!(trans.GetObject(lt[name], OpenMode.ForWrite) is LayerTableRecord ltr))
                return;

            if (database.Clayer == ltr.Id)
                return;

            ltr.IsFrozen = false;

            database.Clayer = lt[name];
        }

        /// <summary>
        /// There are no null checks here, so the caller must pass a valid database and transaction.
        /// </summary>
        public static string GetCurrentLayer(Database database, Transaction trans) {
            using (var current = trans.GetObject(database.Clayer, OpenMode.ForWrite, true, true) as LayerTableRecord) {
                return current.Name;
            }
        }

        /// <summary>
        /// Falls back to WhiteBlack when no default is given and the layer is missing, has no
        /// colour, or its colour converts to null.
        /// </summary>
        public static IndexableColor GetLayerColor(string layerName, Database database, Transaction trans, IndexableColor defaultColor = null) {
            defaultColor = defaultColor ?? IndexableColor.WhiteBlack;
            var layer = GetLayer(layerName, database, trans);

            return layer?.Color?.ToIndexableColor() ?? defaultColor;
        }
    }
}
