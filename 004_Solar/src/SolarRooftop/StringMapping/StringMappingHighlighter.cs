using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// A highlighted mapping string is drawn as wide as the string mapping settings say; without
    /// highlight it is a thin line in its own colour.
    /// </summary>
    public static class StringMappingHighlighter
    {
        public static bool IsHighlighted(Document doc)
        {
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                return EntitySelector.GetSolarEntitiesByType<AcadPolyline>(SolarEntityType.MappingString, doc.Database, tr).Any(p => p.ConstantWidth > 0);
            }
        }

        public static void Highlight(Document doc, bool highlight)
        {
            Highlight(doc, highlight, null, null);
        }

        /// <param name="stringIds">the strings to highlight or not, all when null</param>
        /// <param name="colorIndex">the colour highlighted strings take, their own when null</param>
        public static void Highlight(Document doc, bool highlight, IEnumerable<string> stringIds, short? colorIndex)
        {
            var width = highlight ? DrawingSettingsManager.CurrentDrawingSettings.StringMappingSettings.HighlightWidth : 0;
            var ids = stringIds?.ToList();
            var db = doc.Database;
            using (doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (var mapping in MappingString.GetFromDrawing(db, tr).Where(m => ids == null || ids.Contains(m.Id)))
                {
                    var line = (AcadPolyline)tr.GetObject(mapping.ObjectId, OpenMode.ForWrite);
                    line.ConstantWidth = width;
                    line.Color = Color.FromColorIndex(ColorMethod.ByAci, highlight && colorIndex != null ? colorIndex.Value : mapping.MappingStringColorIndex);
                }

                tr.Commit();
            }

            doc.Editor.Regen();
        }
    }
}
