using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core
{
    /// <summary>
    /// Keeps named values on drawing objects: each value is a record under its name in the
    /// object's extension dictionary, so it is saved with the drawing.
    /// </summary>
    public static class AcadAttributesWorker
    {
        /// <summary>
        /// Null when the object has no value under the key.
        /// </summary>
        public static string GetValue(ObjectId id, string key, Transaction trans)
        {
            var obj = trans.GetObject(id, OpenMode.ForRead);
            if (obj.ExtensionDictionary.IsNull)
            {
                return null;
            }

            var dictionary = (DBDictionary)trans.GetObject(obj.ExtensionDictionary, OpenMode.ForRead);
            if (!dictionary.Contains(key))
            {
                return null;
            }

            var record = (Xrecord)trans.GetObject(dictionary.GetAt(key), OpenMode.ForRead);
            return record.Data?.AsArray().Select(v => v.Value as string).FirstOrDefault();
        }

        /// <summary>
        /// Replaces what the object held under the attribute's key.
        /// </summary>
        public static void AddValue(ObjectId id, AcadAttribute attribute, Transaction trans)
        {
            var obj = trans.GetObject(id, OpenMode.ForWrite);
            obj.CreateExtensionDictionary();
            var dictionary = (DBDictionary)trans.GetObject(obj.ExtensionDictionary, OpenMode.ForWrite);
            var record = new Xrecord { Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, attribute.Value)) };
            dictionary.SetAt(attribute.Key, record);
            trans.AddNewlyCreatedDBObject(record, true);
        }

        public static void AddValues(this ObjectId id, List<AcadAttribute> attributes, Transaction trans)
        {
            foreach (var attribute in attributes)
            {
                AddValue(id, attribute, trans);
            }
        }
    }
}
