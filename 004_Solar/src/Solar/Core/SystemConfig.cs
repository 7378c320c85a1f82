using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Newtonsoft.Json;

namespace Solar.Core
{
    /// <summary>
    /// The system configuration of a drawing: its transformers with everything below them. It is
    /// kept with the drawing, as JSON in the drawing's named objects.
    /// </summary>
    public class SystemConfig
    {
        private const string DictionaryKey = "PriradorSystemConfig";

        public List<TransformerConfigItem> Transformers { get; set; } = new List<TransformerConfigItem>();

        /// <summary>
        /// The drawing's configuration; an empty one when it has none yet.
        /// </summary>
        public static SystemConfig Load(Database db)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                return Load(db, tr);
            }
        }

        public static SystemConfig Load(Database db, Transaction tr)
        {
            var dictionary = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
            var config = dictionary.Contains(DictionaryKey)
                ? JsonConvert.DeserializeObject<SystemConfig>((string)((Xrecord)tr.GetObject(dictionary.GetAt(DictionaryKey), OpenMode.ForRead)).Data.AsArray()[0].Value)
                : new SystemConfig();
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
            var record = new Xrecord { Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, JsonConvert.SerializeObject(this))) };
            dictionary.SetAt(DictionaryKey, record);
            tr.AddNewlyCreatedDBObject(record, true);
        }

        public IEnumerable<BaseConfigItem> GetAllItems()
        {
            return Transformers.SelectMany(t => t.GetAllChildren().Prepend(t));
        }

        /// <summary>
        /// The configuration's item with the item's id, null for none.
        /// </summary>
        public BaseConfigItem FindDatabaseItem(BaseConfigItem item)
        {
            return item == null ? null : GetAllItems().FirstOrDefault(i => i.Id == item.Id);
        }

        public void AddNewTransformer(TransformerConfigItem transformer, bool rebuildNumbers)
        {
            Transformers.Add(transformer);
            transformer.Parent = null;
            transformer.LinkChildren();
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
            for (var i = 0; i < Transformers.Count; i++)
            {
                Transformers[i].Number = i + 1;
            }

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

            var kind = GetAllItems().Where(i => i.GetType() == item.GetType()).Cast<T>().ToList();
            var alike = new List<T> { kind.FirstOrDefault(i => i.Id == item.Id) ?? item };
            for (var i = 0; i < alike.Count; i++)
            {
                var current = alike[i];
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
                foreach (var item in items.Distinct())
                {
                    foreach (var handle in new[] { item.PlacedHandle, (item as MPPInput)?.StringCombinerBoxHandle }.Where(h => !string.IsNullOrEmpty(h)))
                    {
                        if (db.TryGetObjectId(new Handle(System.Convert.ToInt64(handle, 16)), out var id) && !tr.GetObject(id, OpenMode.ForRead, true).IsErased)
                        {
                            tr.GetObject(id, OpenMode.ForWrite).Erase();
                        }
                    }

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
            var parent = item?.Parent;
            while (parent != null && !(parent is InverterConfigItem))
            {
                parent = parent.Parent;
            }

            return parent as InverterConfigItem;
        }
    }
}
