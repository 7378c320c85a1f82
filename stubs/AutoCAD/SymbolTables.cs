// Stand-in for the CAD symbol tables (Autodesk.AutoCAD.DatabaseServices): layers, linetypes,
// blocks, text styles and dimension styles, each found by name whatever its case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        [JsonProperty("Records")]
        private List<ObjectId> records = new List<ObjectId>();

        public ObjectId this[string name] => Find(name) ?? throw new Runtime.Exception("eKeyNotFound");

        public bool Has(string name)
        {
            return Find(name) != null;
        }

        public ObjectId Add(SymbolTableRecord record)
        {
            database.Touch(this);
            var id = database.Add(record);
            records.Add(id);
            return id;
        }

        /// <summary>
        /// The ids of the records that are not erased.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return records.Where(id => database.Find(id) is { erased: false }).GetEnumerator();
        }

        private ObjectId? Find(string name)
        {
            foreach (ObjectId id in this)
            {
                if (string.Equals(database.Get<SymbolTableRecord>(id).Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return id;
                }
            }

            return null;
        }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        [JsonProperty(Order = -2)]
        public string Name { get; set; }

        /// <summary>
        /// A record that comes from an attached drawing is named drawing|name.
        /// </summary>
        public bool IsDependent => Name.Contains('|');
    }

    public class LayerTable : SymbolTable
    {
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        [JsonProperty]
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByColor, 7);

        [JsonProperty]
        public ObjectId LinetypeObjectId { get; set; }

        [JsonProperty]
        public LineWeight LineWeight { get; set; }

        [JsonProperty]
        public bool IsLocked { get; set; }

        [JsonProperty]
        public bool IsOff { get; set; }

        [JsonProperty]
        public bool IsFrozen { get; set; }

        [JsonProperty]
        public Transparency Transparency { get; set; }

        internal override IEnumerable<ObjectId> References()
        {
            return new[] { LinetypeObjectId };
        }
    }

    public class LinetypeTable : SymbolTable
    {
    }

    public class LinetypeTableRecord : SymbolTableRecord
    {
    }

    public class TextStyleTable : SymbolTable
    {
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
        /// <summary>
        /// The font file; the stand-in has no fonts, so it is only kept.
        /// </summary>
        [JsonProperty]
        public string FileName { get; set; }

        /// <summary>
        /// The fixed height of the style's texts; 0 lets each text give its own.
        /// </summary>
        [JsonProperty]
        public double TextSize { get; set; }
    }

    public class DimStyleTable : SymbolTable
    {
    }

    public class DimStyleTableRecord : SymbolTableRecord
    {
    }

    public class BlockTable : SymbolTable
    {
    }

    /// <summary>
    /// A block definition, or model space, holding its entities.
    /// </summary>
    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";

        [JsonProperty("Entities")]
        private List<ObjectId> entities = new List<ObjectId>();

        /// <summary>
        /// An entity with no layer yet goes on the current layer.
        /// </summary>
        public ObjectId AppendEntity(Entity entity)
        {
            database.Touch(this);
            var id = database.Add(entity);
            entities.Add(id);
            if (entity.LayerId.IsNull)
            {
                entity.LayerId = database.Clayer;
            }

            return id;
        }

        /// <summary>
        /// The ids of the entities that are not erased.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return entities.Where(id => database.Find(id) is { erased: false }).GetEnumerator();
        }
    }
}
