// Stand-in for the CAD dictionaries and records (Autodesk.AutoCAD.DatabaseServices): named
// dictionaries of drawing objects, records holding a list of typed values, and the extension
// dictionary an object keeps its own values in.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DxfCode
    {
        Text = 1,
    }

    public struct TypedValue
    {
        [JsonConstructor]
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }

        public object Value { get; }
    }

    public class ResultBuffer : IDisposable
    {
        [JsonProperty("Values")]
        private List<TypedValue> values;

        [JsonConstructor]
        public ResultBuffer(params TypedValue[] values)
        {
            this.values = values.ToList();
        }

        public TypedValue[] AsArray()
        {
            return values.ToArray();
        }

        public void Dispose()
        {
        }
    }

    public class Xrecord : DBObject
    {
        [JsonProperty]
        public ResultBuffer Data { get; set; }
    }

    /// <summary>
    /// Objects kept under names; a name is found whatever its case.
    /// </summary>
    public class DBDictionary : DBObject
    {
        [JsonProperty("Entries")]
        private Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public bool Contains(string searchKey)
        {
            return entries.ContainsKey(searchKey) && database.Find(entries[searchKey]) is { erased: false };
        }

        public ObjectId GetAt(string entryName)
        {
            return Contains(entryName) ? entries[entryName] : throw new Runtime.Exception("eKeyNotFound");
        }

        /// <summary>
        /// Adds the object to the drawing under the name, in place of what the name held.
        /// </summary>
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            database.Touch(this);
            if (Contains(searchKey))
            {
                database.Find(entries[searchKey]).Erase();
            }

            entries[searchKey] = database.Add(newValue);
            return entries[searchKey];
        }

        internal override IEnumerable<ObjectId> References()
        {
            return entries.Values;
        }
    }
}
