// Stand-in for the CAD drawing database (Autodesk.AutoCAD.DatabaseServices): an in-memory drawing
// whose objects are kept by handle, transactions that undo what they changed unless committed,
// and a plain JSON drawing file of the stand-in's own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite,
    }

    public enum LineWeight
    {
        ByLayer = -1,
        LineWeight000 = 0,
        LineWeight009 = 9,
        LineWeight050 = 50,
    }

    public enum AnnotativeStates
    {
        NotApplicable,
    }

    public enum UnitsValue
    {
        Undefined = 0,
        Inches = 1,
        Feet = 2,
        Millimeters = 4,
        Centimeters = 5,
        Meters = 6,
        Yards = 10,
    }

    [JsonObject(MemberSerialization.OptIn)]
    public struct Transparency
    {
        [JsonProperty("Alpha")]
        private byte alpha;

        public Transparency(byte alpha)
        {
            this.alpha = alpha;
        }
    }

    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public override string ToString()
        {
            return Value.ToString("X");
        }
    }

    /// <summary>
    /// Names an object of a drawing by its handle; 0 is the null id.
    /// </summary>
    [JsonConverter(typeof(ObjectIdConverter))]
    public struct ObjectId
    {
        internal ObjectId(long handle)
        {
            Value = handle;
        }

        public static ObjectId Null => new ObjectId(0);

        public bool IsNull => Value == 0;

        internal long Value { get; }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return a.Value == b.Value;
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return a.Value != b.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId other && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }

    /// <summary>
    /// Writes an id as its handle in hexadecimal, as the editor asks for it.
    /// </summary>
    internal class ObjectIdConverter : JsonConverter<ObjectId>
    {
        public override void WriteJson(JsonWriter writer, ObjectId value, JsonSerializer serializer)
        {
            writer.WriteValue(new Handle(value.Value).ToString());
        }

        public override ObjectId ReadJson(JsonReader reader, Type objectType, ObjectId existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return new ObjectId(Convert.ToInt64((string)reader.Value, 16));
        }
    }

    public class ObjectIdCollection : Collection<ObjectId>
    {
    }

    [JsonObject(MemberSerialization.OptIn)]
    public abstract class DBObject : IDisposable
    {
        internal long handle;
        internal Database database;

        internal bool erased;

        [JsonProperty("Contexts", NullValueHandling = NullValueHandling.Ignore)]
        internal List<string> contexts;

        [JsonProperty("Handle", Order = -3)]
        private string HandleText
        {
            get => Handle.ToString();
            set => handle = Convert.ToInt64(value, 16);
        }

        public ObjectId ObjectId => database == null ? ObjectId.Null : new ObjectId(handle);
        public bool IsErased => erased;
        public ObjectId Id => ObjectId;
        public Handle Handle => new Handle(handle);
        public Database Database => database;

        [JsonProperty]
        public AnnotativeStates Annotative { get; set; }

        /// <summary>
        /// The dictionary of the object's own values; null until it is created.
        /// </summary>
        [JsonProperty]
        public ObjectId ExtensionDictionary { get; private set; }

        public void CreateExtensionDictionary()
        {
            if (ExtensionDictionary.IsNull)
            {
                database.Touch(this);
                ExtensionDictionary = database.Add(new DBDictionary());
            }
        }

        public void Erase()
        {
            database?.Touch(this);
            erased = true;
        }

        /// <summary>
        /// A deep copy that belongs to no drawing.
        /// </summary>
        public object Clone()
        {
            var copy = (DBObject)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(this, typeof(DBObject), Database.Json), typeof(DBObject), Database.Json);
            copy.handle = 0;
            copy.erased = false;
            copy.ExtensionDictionary = ObjectId.Null;
            return copy;
        }

        /// <summary>
        /// The stand-in holds no unmanaged memory, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The ids this object points at; a purge keeps them.
        /// </summary>
        internal virtual IEnumerable<ObjectId> References()
        {
            return new[] { ExtensionDictionary };
        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class Database
    {
        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ShortTypeNames(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented,
            Converters = { new StringEnumConverter() },
        };

        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();

        [JsonProperty("NextHandle")]
        private long nextHandle = 1;

        [JsonProperty]
        public ObjectId LayerTableId { get; private set; }

        [JsonProperty]
        public ObjectId LinetypeTableId { get; private set; }

        [JsonProperty]
        public ObjectId BlockTableId { get; private set; }

        [JsonProperty]
        public ObjectId TextStyleTableId { get; private set; }

        [JsonProperty]
        internal ObjectId DimStyleTableId { get; private set; }

        [JsonProperty]
        public ObjectId Clayer { get; set; }

        [JsonProperty]
        public ObjectId Dimstyle { get; private set; }

        [JsonProperty]
        public ObjectId NamedObjectsDictionaryId { get; private set; }

        /// <summary>
        /// The multileader styles by name.
        /// </summary>
        [JsonProperty]
        public ObjectId MLeaderStyleDictionaryId { get; private set; }

        /// <summary>
        /// The drawing's units; a new drawing is in millimetres.
        /// </summary>
        [JsonProperty]
        public UnitsValue Insunits { get; set; } = UnitsValue.Millimeters;

        /// <summary>
        /// A new drawing: layer 0, the ByLayer, ByBlock and Continuous linetypes, model space and
        /// the Standard text and dimension styles.
        /// </summary>
        public Database()
            : this(false)
        {
            LinetypeTableId = Add(new LinetypeTable());
            var linetypes = (LinetypeTable)objects[LinetypeTableId.Value];
            foreach (var name in new[] { "ByBlock", "ByLayer", "Continuous" })
            {
                linetypes.Add(new LinetypeTableRecord { Name = name });
            }

            LayerTableId = Add(new LayerTable());
            Clayer = ((LayerTable)objects[LayerTableId.Value]).Add(new LayerTableRecord { Name = "0", LinetypeObjectId = linetypes["Continuous"] });
            BlockTableId = Add(new BlockTable());
            ((BlockTable)objects[BlockTableId.Value]).Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            TextStyleTableId = Add(new TextStyleTable());
            ((TextStyleTable)objects[TextStyleTableId.Value]).Add(new TextStyleTableRecord { Name = "Standard" });
            DimStyleTableId = Add(new DimStyleTable());
            Dimstyle = ((DimStyleTable)objects[DimStyleTableId.Value]).Add(new DimStyleTableRecord { Name = "Standard" });
            NamedObjectsDictionaryId = Add(new DBDictionary());
            MLeaderStyleDictionaryId = Add(new DBDictionary());
        }

        [JsonConstructor]
        private Database(bool empty)
        {
            TransactionManager = new TransactionManager(this);
            ObjectContextManager = new ObjectContextManager();
        }

        public TransactionManager TransactionManager { get; }

        public ObjectContextManager ObjectContextManager { get; }

        /// <summary>
        /// The database of the current document, which an entity outside any drawing uses to look
        /// up layer and linetype names.
        /// </summary>
        internal static Database Working => Application.DocumentManager.MdiActiveDocument?.Database;

        /// <summary>
        /// Every object the drawing keeps, in handle order; erased ones are not saved.
        /// </summary>
        [JsonProperty("Objects")]
        private List<DBObject> SavedObjects
        {
            get => objects.Values.Where(o => !o.erased).OrderBy(o => o.handle).ToList();
            set
            {
                foreach (var o in value)
                {
                    o.database = this;
                    objects[o.handle] = o;
                }
            }
        }

        public static Database Open(string fileName)
        {
            return JsonConvert.DeserializeObject<Database>(File.ReadAllText(fileName), Json);
        }

        public void SaveAs(string fileName)
        {
            File.WriteAllText(fileName, JsonConvert.SerializeObject(this, Json));
        }

        /// <summary>
        /// The stand-in's linetype file holds the standard dashed and border patterns alone; any
        /// other name is not in it.
        /// </summary>
        public void LoadLineTypeFile(string lineTypeName, string fileName)
        {
            if (!new[] { "DASHED", "DASHED2", "BORDER", "BORDER2" }.Contains(lineTypeName, StringComparer.OrdinalIgnoreCase))
            {
                throw new Runtime.Exception("eUndefinedLineType");
            }

            var linetypes = Get<LinetypeTable>(LinetypeTableId);
            if (!linetypes.Has(lineTypeName))
            {
                linetypes.Add(new LinetypeTableRecord { Name = lineTypeName.ToUpperInvariant() });
            }
        }

        /// <summary>
        /// Takes out of ids every id that something in the drawing still uses, so what remains
        /// can be erased safely.
        /// </summary>
        public void Purge(ObjectIdCollection ids)
        {
            var used = new HashSet<ObjectId> { Clayer, Dimstyle };
            foreach (var o in objects.Values.Where(o => !o.erased))
            {
                used.UnionWith(o.References());
                // Layer 0, the standard linetypes and model space are never purged.
                if (o is SymbolTableRecord record && new[] { "0", "ByBlock", "ByLayer", "Continuous", BlockTableRecord.ModelSpace }.Contains(record.Name, StringComparer.OrdinalIgnoreCase))
                {
                    used.Add(record.ObjectId);
                }
            }

            foreach (var id in ids.Where(used.Contains).ToList())
            {
                ids.Remove(id);
            }
        }

        /// <summary>
        /// Makes the object part of this drawing under a new handle; the open transaction drops it
        /// again if it is not committed.
        /// </summary>
        internal ObjectId Add(DBObject o)
        {
            o.handle = nextHandle++;
            o.database = this;
            objects[o.handle] = o;
            TransactionManager.TopTransaction?.Created(o);
            return o.ObjectId;
        }

        internal void Remove(DBObject o)
        {
            objects.Remove(o.handle);
            o.database = null;
        }

        internal DBObject Find(ObjectId id)
        {
            return objects.TryGetValue(id.Value, out var o) ? o : null;
        }

        /// <summary>
        /// Lets the open transaction remember the object as it is before it changes.
        /// </summary>
        internal void Touch(DBObject o)
        {
            TransactionManager.TopTransaction?.Remember(o);
        }

        internal T Get<T>(ObjectId id) where T : DBObject
        {
            return Find(id) as T;
        }

        /// <summary>
        /// False when the drawing has no object of that handle, erased or not.
        /// </summary>
        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            id = objects.ContainsKey(handle.Value) ? new ObjectId(handle.Value) : ObjectId.Null;
            return !id.IsNull;
        }

        /// <summary>
        /// The block that holds the entity, null for none.
        /// </summary>
        internal BlockTableRecord OwnerBlock(ObjectId id)
        {
            return objects.Values.OfType<BlockTableRecord>().FirstOrDefault(b => !b.erased && b.Cast<ObjectId>().Contains(id));
        }

        /// <summary>
        /// The references that show the block, in handle order.
        /// </summary>
        internal IEnumerable<BlockReference> References(BlockTableRecord block)
        {
            return objects.Values.OfType<BlockReference>().Where(r => !r.erased && r.BlockTableRecord == block.ObjectId && OwnerBlock(r.ObjectId) != null).OrderBy(r => r.handle);
        }

        /// <summary>
        /// Names the types of the drawing objects by their short names in the file.
        /// </summary>
        private class ShortTypeNames : DefaultSerializationBinder
        {
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.Name;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                return typeof(DBObject).Assembly.GetType(typeof(DBObject).Namespace + "." + typeName, true);
            }
        }
    }

    public class TransactionManager
    {
        private readonly Database database;
        internal readonly List<Transaction> Open = new List<Transaction>();

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        public Transaction TopTransaction => Open.LastOrDefault();

        public Transaction StartTransaction()
        {
            var transaction = new Transaction(database);
            Open.Add(transaction);
            return transaction;
        }
    }

    /// <summary>
    /// Remembers each object as it was when the transaction first opened it, and each object it
    /// added. Disposing without Commit puts the remembered objects back and drops the added ones.
    /// A committed transaction inside another hands what it remembered to the outer one, so the
    /// outer one can still undo it.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Database database;
        private readonly Dictionary<DBObject, (string Json, bool Erased)> before = new Dictionary<DBObject, (string, bool)>();
        private readonly List<DBObject> created = new List<DBObject>();
        private readonly ObjectId clayer;
        private bool done;

        internal Transaction(Database database)
        {
            this.database = database;
            clayer = database.Clayer;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased = false, bool forceOpenOnLockedLayer = false)
        {
            var o = database.Find(id);
            if (o == null)
            {
                throw new Runtime.Exception(id.IsNull ? "eNullObjectId" : "eUnknownHandle");
            }

            if (o.erased && !openErased)
            {
                throw new Runtime.Exception("eWasErased");
            }

            Remember(o);
            return o;
        }

        /// <summary>
        /// The object was already taken into the transaction when it joined the drawing.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        public void Commit()
        {
            done = true;
            var manager = database.TransactionManager;
            var outer = manager.Open.IndexOf(this) > 0 ? manager.Open[manager.Open.IndexOf(this) - 1] : null;
            if (outer == null)
            {
                return;
            }

            foreach (var pair in before.Where(p => !outer.before.ContainsKey(p.Key) && !outer.created.Contains(p.Key)))
            {
                outer.before[pair.Key] = pair.Value;
            }
            outer.created.AddRange(created);
        }

        public void Dispose()
        {
            database.TransactionManager.Open.Remove(this);
            if (done)
            {
                return;
            }

            done = true;
            foreach (var pair in before)
            {
                // What the JSON leaves out is reset by hand.
                pair.Key.erased = pair.Value.Erased;
                pair.Key.contexts = null;
                JsonConvert.PopulateObject(pair.Value.Json, pair.Key, Database.Json);
            }
            foreach (var o in created)
            {
                database.Remove(o);
            }
            database.Clayer = clayer;
        }

        internal void Remember(DBObject o)
        {
            if (!before.ContainsKey(o) && !created.Contains(o))
            {
                before[o] = (JsonConvert.SerializeObject(o, Database.Json), o.erased);
            }
        }

        internal void Created(DBObject o)
        {
            created.Add(o);
        }
    }
}
