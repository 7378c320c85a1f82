using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

// The plug-in works on the one current document, so its tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Solar004
{
    /// <summary>
    /// Opens a drawing as the current document, its prompts answered from the script.
    /// </summary>
    internal static class Drawing
    {
        public static Document Open(string script = "", StringWriter output = null, string file = null)
        {
            return Application.DocumentManager.Open(file ?? Path.GetRandomFileName(), new StringReader(script), output ?? new StringWriter());
        }

        public static ObjectId Add(Document doc, Entity entity)
        {
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var id = global::Solar.Core.AcadUtility.AddToDatabase(entity, doc.Database, tr);
                tr.Commit();
                return id;
            }
        }
    }
}
