/*
 * Keeps a drawing's configuration tree of transformers and the items below them, read from and
 * written to JSON in an Xrecord under one key of the drawing's named objects dictionary. Load runs
 * LinkChildren on each transformer after reading. GetAllItems flattens the tree with each
 * transformer before its children, and lookups, numbering and copy groups go through that flat
 * list by item id. Copies made by DuplicateItem are linked to their source through DuplicationId,
 * and GetAlike follows those links to find the groups a later copy is spread over.
 * RemoveFromDatabase erases the drawing entities whose handles the items hold.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Newtonsoft.Json;
using Solar.Standalone.Exceptions;

using aj = SolarRooftop.String.StringManager;

namespace Solar.Core
{
    /// <summary>
    /// The system configuration of a drawing: its transformers with everything below them. It is
    /// kept with the drawing, as JSON in the drawing's named objects.
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// The key the JSON is stored under in the named objects dictionary. Load and Save both use
        /// it, so changing it leaves configurations saved before unreadable by Load.
        /// </summary>
        private const string DictionaryKey = "PriradorSystemConfig";

        /// <summary>
        /// The roots of the tree; every item below is reached through a transformer, and their
        /// order here is the order RebuildNumbers numbers them in.
        /// </summary>
        public List<TransformerConfigItem> Transformers { get; set; } = new List<TransformerConfigItem>();

        /// <summary>
        /// The drawing's configuration; an empty one when it has none yet.
        /// </summary>
        public static SystemConfig Load(Database db)
        {
            // The transaction is only read through and is disposed without a commit, which leaves
            // the drawing as it was.
            using (var tr = db.TransactionManager.StartTransaction())
            {
                return Load(db, tr);
            }
        }

        public static SystemConfig Load(Database db, Transaction tr)
        {
            var dictionary = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
            // The JSON text is the first value of the Xrecord's data, as Save writes it; when the
            // key is missing, a new configuration with no transformers is returned.
            var config = dictionary.Contains(DictionaryKey)
                ? JsonConvert.DeserializeObject<SystemConfig>((string)((Xrecord)tr.GetObject(dictionary.GetAt(DictionaryKey), OpenMode.ForRead)).Data.AsArray()[0].Value)
                : new SystemConfig();
            // Runs on every transformer read, so the items below it are linked before callers walk
            // the tree; a new configuration has none to run on.
            config.Transformers.ForEach(t => t.LinkChildren());
            return config;
        }

        public void Save(Database db)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                Save(db, tr);
                tr.Commit();
            }
        }

        public void Save(Database db, Transaction tr)
        {
            var dictionary = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
            // The whole configuration goes into one text value, which is the first value Load
            // reads back.
            var record = new Xrecord { Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, JsonConvert.SerializeObject(this))) };
            // SetAt puts the record under the key, replacing the entry a former Save left there,
            // and makes the record part of the database before the transaction is told of it.
            dictionary.SetAt(DictionaryKey, record);
            // Registering the new record with the transaction lets a commit keep it and an abort
            // drop it.
            tr.AddNewlyCreatedDBObject(record, true);
        }

        public IEnumerable<BaseConfigItem> GetAllItems()
        {
            // The result is lazy: the tree is walked again each time it is enumerated, so changes
            // made in between show up.
            return Transformers.SelectMany(t => t.GetAllChildren().Prepend(t));
        }

        /// <summary>
        /// The configuration's item with the item's id, null for none.
        /// </summary>
        public BaseConfigItem FindDatabaseItem(BaseConfigItem item)
        {
            // Items are matched by Id alone; the first match in GetAllItems order wins, and a null
            // item gives null.
            return item == null ? null : GetAllItems().FirstOrDefault(i => i.Id == item.Id);
        }

        public void AddNewTransformer(TransformerConfigItem transformer, bool rebuildNumbers)
        {
            Transformers.Add(transformer);
            // A transformer is a root, so it has no parent.
            transformer.Parent = null;
            transformer.LinkChildren();
            // Numbered by its place in the list: with two transformers already there, the new one
            // gets 3, the same number RebuildNumbers would give it.
            transformer.Number = Transformers.Count;
            if (rebuildNumbers)
            {
                RebuildNumbers(true);
            }
        }

        /// <summary>
        /// Takes the configuration's item with the item's id out, with all below it.
        /// </summary>
        public void FindAndRemoveItem(BaseConfigItem item)
        {
            // Removal goes by Id, so a copy carrying the same Id removes the configuration's own
            // item; nothing happens when no item matches.
            var found = FindDatabaseItem(item);
            if (found is TransformerConfigItem transformer)
            {
                Transformers.Remove(transformer);
            }
            else
            {
                found?.Parent.RemoveChild(found);
            }
        }

        /// <summary>
        /// Numbers every list from 1 in its order; with updateDisplay the items show their new
        /// numbers.
        /// </summary>
        public void RebuildNumbers(bool updateDisplay)
        {
            // Transformers are numbered from 1 by their place in the list before the items below
            // them renumber themselves.
            for (var i = 0; i < Transformers.Count; i++)
            {
                Transformers[i].Number = i + 1;
            }

            // The items are gathered into a list before the loop, so the loop walks them as they
            // stood before any Renumber ran.
            foreach (var item in GetAllItems().ToList())
            {
                item.Renumber();
                if (updateDisplay)
                {
                    item.UpdateDisplay();
                }
            }
        }

        /// <summary>
        /// The items of the item's kind joined to it by copy links, at any remove: an item's
        /// DuplicationId names the item it copies. The item itself is one of them.
        /// </summary>
        public List<T> GetAlike<T>(T item) where T : BaseConfigItem
        {
            if (item == null)
            {
                return new List<T>();
            }

            // Only items of exactly the same runtime type are candidates; a subclass counts as
            // another kind.
            var kind = GetAllItems().Where(i => i.GetType() == item.GetType()).Cast<T>().ToList();
            // The configuration's own item is the seed when one has the id; otherwise the item
            // given is.
            var alike = new List<T> { kind.FirstOrDefault(i => i.Id == item.Id) ?? item };
            // The list grows while it is walked, so the loop also visits the items it adds and
            // ends once they add none. With A, B copying A and C copying A, A brings in B and C,
            // and neither adds anything new, giving A, B, C.
            for (var i = 0; i < alike.Count; i++)
            {
                var current = alike[i];
                // Three links join an item: k copies current, current copies k, or both copy the
                // same item. The last joins siblings even when their source is gone.
                alike.AddRange(kind.Where(k => !alike.Contains(k) && (k.DuplicationId == current.Id || k.Id == current.DuplicationId
                    || (!string.IsNullOrEmpty(k.DuplicationId) && k.DuplicationId == current.DuplicationId))));
            }

            return alike;
        }

        /// <summary>
        /// Erases from the drawing what stands for the items there, and marks them not placed.
        /// </summary>
        public static void RemoveFromDatabase(List<BaseConfigItem> items, Database db)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // Distinct keeps an item listed twice from being handled twice.
                foreach (var item in items.Distinct())
                {
                    // An item can hold two entities: its own placed one and, for an MPP input, its
                    // string combiner box; null or empty handles are skipped.
                    foreach (var handle in new[] { item.PlacedHandle, (item as MPPInput)?.StringCombinerBoxHandle }.Where(h => !string.IsNullOrEmpty(h)))
                    {
                        // Handles are stored as hexadecimal text. The entity is opened with erased
                        // objects allowed, so one erased earlier is found and skipped instead of
                        // being erased again.
                        if (db.TryGetObjectId(new Handle(System.Convert.ToInt64(handle, 16)), out var id) && !tr.GetObject(id, OpenMode.ForRead, true).IsErased)
                        {
                            tr.GetObject(id, OpenMode.ForWrite).Erase();
                        }
                    }

                    // The handles are cleared whether or not an entity was found, so the items
                    // count as not placed afterwards.
                    item.PlacedHandle = null;
                    if (item is MPPInput input)
                    {
                        input.StringCombinerBoxHandle = null;
                    }
                }

                tr.Commit();
            }
        }

        /// <summary>
        /// The inverter the item is below, null for none.
        /// </summary>
        public static InverterConfigItem GetInverterForChild(BaseConfigItem item)
        {
            // The search starts at the item's parent, so an inverter itself gives null unless an
            // inverter stands above it.
            var parent = item?.Parent;
            while (parent != null && !(parent is InverterConfigItem))
            {
                parent = parent.Parent;
            }

            return parent as InverterConfigItem;
        }

        /// <summary>
        /// Returns the copy made from the source, or null when the item, or its parent of the
        /// expected kind, is null or not found. A Y-connector, or a string not under a Y-connector,
        /// throws UserException.
        /// </summary>
        internal object DuplicateItem(BaseConfigItem item, BaseConfigItem parent = null)
        {// метод дублирования объектов
            if (item == null)
            {
                return null;
            }

            if (parent == null)
            {
                parent = item.Parent;
            }

            object result = null;

            if (item is TransformerConfigItem)
            {
                var transformer = item as TransformerConfigItem;
                transformer = FindDatabaseItem(transformer) as TransformerConfigItem;
                if (transformer == null) return null;
                var resultTransformer = (TransformerConfigItem)transformer.Clone();
                resultTransformer.ForceShow = true;
                resultTransformer.RefreshCount();
                // The copy of a transformer is linked to nothing, and UpdateIds gives it and all
                // below it ids of their own.
                resultTransformer.DuplicationId = string.Empty;
                resultTransformer.UpdateIds();
                // Added without renumbering, so it takes the number equal to the new count of
                // transformers.
                AddNewTransformer(resultTransformer, false);

                // Links inside the source point at the source's own items, so each is moved to the
                // copy's item at the same position. If inverter 2 of cabinet 0 copies inverter 0,
                // the copy's inverter 2 gets the id of the copy's inverter 0. This relies on the
                // copy's lists keeping the source's order.
                for (var j = 0; j < transformer.LVCabinets.Count; j++)
                {
                    var cabinet = transformer.LVCabinets[j];
                    for (var i = 0; i < cabinet.Inverters.Count; i++)
                    {
                        var inv = cabinet.Inverters[i];
                        // Only links to an inverter in the same cabinet are remapped; other links
                        // keep the ids cloned from the source.
                        if (!string.IsNullOrEmpty(cabinet.Inverters[i].DuplicationId))
                        {
                            var subinv =
                                cabinet.Inverters.FirstOrDefault(a => a.Id == inv.DuplicationId);
                            if (subinv != null)
                            {
                                var index = cabinet.Inverters.IndexOf(subinv);
                                if (index != -1)
                                {
                                    resultTransformer.LVCabinets[j].Inverters[i].DuplicationId = resultTransformer.LVCabinets[j].Inverters[index].Id;
                                }
                            }
                        }
                    }
                    // Cabinet links are remapped in the same way, among the transformer's
                    // cabinets.
                    if (!string.IsNullOrEmpty(cabinet.DuplicationId))
                    {
                        var sublv = transformer.LVCabinets.FirstOrDefault(a => a.Id == cabinet.DuplicationId);
                        if (sublv != null)
                        {
                            var index = transformer.LVCabinets.IndexOf(sublv);
                            if (index != -1)
                            {
                                resultTransformer.LVCabinets[j].DuplicationId = resultTransformer.LVCabinets[index].Id;
                            }
                        }
                    }
                }
                result = resultTransformer;
            }
            else if (item is LVCabinetConfigItem)
            {// LV cabinet copy
                var parentTransformer = parent as TransformerConfigItem;
                if (parentTransformer == null)
                {
                    return null;
                }

                parentTransformer = FindDatabaseItem(parentTransformer) as TransformerConfigItem;
                var lv = item as LVCabinetConfigItem;
                lv = FindDatabaseItem(lv) as LVCabinetConfigItem;
                if (lv == null)
                {
                    return null;
                }

                var resultLvCabinet = (LVCabinetConfigItem)lv.Clone();
                resultLvCabinet.ForceShow = true;
                resultLvCabinet.RefreshCount();
                // The clone is linked to the source cabinet; copies made from it below inherit
                // that link unless it is replaced.
                resultLvCabinet.DuplicationId = lv.Id;
                // Remaps inverter links inside a copy by index, once the copy has its own ids and
                // before it is added, in the same way as for transformers.
                void RemapInverters(LVCabinetConfigItem copy)
                {
                    for (var i = 0; i < lv.Inverters.Count; i++)
                    {
                        var inv = lv.Inverters[i];
                        if (!string.IsNullOrEmpty(inv.DuplicationId))
                        {
                            var subinv = lv.Inverters.FirstOrDefault(a => a.Id == inv.DuplicationId);
                            if (subinv != null)
                            {
                                var index = lv.Inverters.IndexOf(subinv);
                                if (index != -1)
                                {
                                    copy.Inverters[i].DuplicationId = copy.Inverters[index].Id;
                                }
                            }
                        }
                    }
                }
                // Each alike transformer gets a copy with new ids. One holding the source cabinet
                // gets a copy linked to it; another gets a copy linked to its own cabinet with the
                // source's number, and is skipped when it has none.
                foreach (var alikeTransformer in TransformerConfigItem.GetAlikeTransformers(parentTransformer, this))
                {
                    if (alikeTransformer.LVCabinets.Any(a => a.Id == resultLvCabinet.DuplicationId))
                    {
                        var newResultLvCabinet = (LVCabinetConfigItem)resultLvCabinet.Clone();
                        newResultLvCabinet.UpdateIds();
                        RemapInverters(newResultLvCabinet);
                        alikeTransformer.AddNewLVCabinet(newResultLvCabinet, false);
                    }
                    else
                    {
                        var subLv = alikeTransformer.LVCabinets.ToList()
                            .Find(a => a.Number == lv.Number);
                        if (subLv != null)
                        {
                            var newResultLvCabinet = (LVCabinetConfigItem)resultLvCabinet.Clone();
                            newResultLvCabinet.UpdateIds();
                            RemapInverters(newResultLvCabinet);
                            newResultLvCabinet.DuplicationId = subLv.Id;
                            alikeTransformer.AddNewLVCabinet(newResultLvCabinet, false);
                        }
                    }
                }

                // The returned cabinet is the linked clone; only copies of it are added here.
                result = resultLvCabinet;
            }
            else if (item is InverterConfigItem)
            {
                var parentLVCab = parent as LVCabinetConfigItem;
                if (parentLVCab == null)
                {
                    return null;
                }

                parentLVCab = FindDatabaseItem(parentLVCab) as LVCabinetConfigItem;
                var inv = item as InverterConfigItem;
                if (inv == null)
                {
                    return null;
                }
                // When the configuration has no inverter with the item's id, the item itself is
                // used for the link and for the position lookup.
                var inverter = FindDatabaseItem(inv) as InverterConfigItem;
                if (inverter == null)
                {
                    inverter = inv;
                }

                var resultInverter = (InverterConfigItem)inv.Clone();
                resultInverter.ForceShow = true;
                resultInverter.RefreshCount();
                resultInverter.DuplicationId = inverter.Id;
                // When the item's group name equals the value aj.bro returns for this number, the
                // copy's group name is cleared through SetGroupName.
                if ((item as InverterConfigItem).GroupName == aj.bro(-1231078032))
                {
                    resultInverter.SetGroupName(string.Empty, this);
                }

                // This position is the fallback match. If an alike cabinet lacks the source
                // inverter, its inverter at the same index is used. For example, inverterIndex 2 needs
                // at least 3 inverters, otherwise that cabinet is skipped.
                var inverterIndex = parentLVCab.Inverters.IndexOf(inverter);
                foreach (var alikeLv in LVCabinetConfigItem.GetAlikeLvCabinets(parentLVCab, this))
                {
                    // An alike cabinet holding the source inverter gets a copy with new ids,
                    // linked to the source.
                    if (alikeLv.Inverters.Any(a => a.Id == resultInverter.DuplicationId))
                    {
                        var newResultInverter = (InverterConfigItem)resultInverter.Clone();
                        newResultInverter.UpdateIds();
                        alikeLv.AddNewInverter(newResultInverter, false);
                    }
                    else if (inverterIndex != -1 && alikeLv.Inverters.Count > inverterIndex)
                    {
                        var subinv = alikeLv.Inverters[inverterIndex];
                        var newResultInverter = (InverterConfigItem)resultInverter.Clone();
                        newResultInverter.UpdateIds();
                        newResultInverter.DuplicationId = subinv.Id;
                        alikeLv.AddNewInverter(newResultInverter, false);
                    }
                }

                result = resultInverter;
            }
            else if (item is MPPTracker)
            {
                var parentInv = parent as InverterConfigItem;
                if (parentInv == null)
                {
                    return null;
                }

                parentInv = FindDatabaseItem(parentInv) as InverterConfigItem;
                var tracker = item as MPPTracker;
                tracker = FindDatabaseItem(tracker) as MPPTracker;
                if (tracker == null)
                {
                    return null;
                }

                var resultTracker = (MPPTracker)tracker.Clone();
                // The group name is handled as for inverters.
                if ((item as MPPTracker).GroupName == aj.bro(-1231078032))
                {
                    resultTracker.SetGroupName(string.Empty, this);
                }

                // Trackers are added to every alike inverter without any id or position matching.
                // Each copy and all below it get their own ids through UpdateIds.
                foreach (var alikeInv in InverterConfigItem.GetAlikeInverters(parentInv, this))
                {
                    var newResultTracker = (MPPTracker)resultTracker.Clone();
                    newResultTracker.UpdateIds();
                    alikeInv.AddNewTracker(newResultTracker);
                }

                result = resultTracker;
            }
            else if (item is MPPInput)
            {
                var parentMPPTracker = parent as MPPTracker;
                if (parentMPPTracker == null)
                {
                    return null;
                }

                // The alike trackers are found from the configuration's tracker with the parent's
                // id.
                var databaseTracker = FindDatabaseItem(parentMPPTracker) as MPPTracker;
                if (databaseTracker != null)
                {
                    parentMPPTracker = (MPPTracker)databaseTracker.Clone();
                }

                var input = item as MPPInput;
                input = FindDatabaseItem(input) as MPPInput;
                if (input == null)
                {
                    return null;
                }

                var resultInput = (MPPInput)input.Clone();
                if ((item as MPPInput).GroupName == aj.bro(-1231078032))
                {
                    resultInput.SetGroupName(string.Empty, this);
                }

                // Each alike tracker gets its own copy with new ids; the returned clone is not
                // added itself.
                foreach (var alikeMpp in MPPTracker.GetAlikeMpp(databaseTracker, this))
                {
                    var newResultInput = (MPPInput)resultInput.Clone();
                    newResultInput.UpdateIds();
                    alikeMpp.AddNewInput(newResultInput);
                }

                result = resultInput;
            }
            else if (item is YConnectorConfigItem)
            {
                // A Y-connector is not copied here; asking for one stops the command with a user
                // message.
                throw new UserException(ErrorMessages.NoMultiYConnectorsAdd);
            }
            else if (item is StringConfigItem)
            {
                // Strings are copied only under a Y-connector; a string anywhere else throws.
                if (parent is YConnectorConfigItem)
                {
                    var parentYConnector = parent as YConnectorConfigItem;
                    if (parentYConnector == null)
                    {
                        return null;
                    }

                    var yConnector = FindDatabaseItem(parentYConnector) as YConnectorConfigItem;
                    if (yConnector != null)
                    {
                        parentYConnector = (YConnectorConfigItem)yConnector.Clone();
                    }

                    var stringItem = item as StringConfigItem;
                    // The configuration's own string is copied when one has the item's id;
                    // otherwise the item as given is.
                    var databaseString = FindDatabaseItem(stringItem) as StringConfigItem;
                    if (databaseString != null)
                    {
                        stringItem = databaseString;
                    }

                    // Each alike Y-connector gets a copy of the string with new ids.
                    foreach (var alikeYConnector in
                        YConnectorConfigItem.GetAlikeYConnectors(yConnector, this))
                    {
                        var newStringCopy = (StringConfigItem)stringItem.Clone();
                        newStringCopy.UpdateIds();
                        alikeYConnector.AddNewString(newStringCopy);
                    }

                    // Here the result is the source string itself, not one of the copies.
                    result = stringItem;
                }
                else
                {
                    throw new UserException(ErrorMessages.NoMultiStringAdd);
                }
            }

            return result;
        }
    }
}
