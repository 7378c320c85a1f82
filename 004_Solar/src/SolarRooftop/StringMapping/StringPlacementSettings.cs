using System.Linq;
using Solar.Core;
using SolarRooftop.Ribbon;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// The string the mapping works on, and whether wired strings are shown highlighted.
    /// </summary>
    public static class StringPlacementSettings
    {
        public static bool HighlightMapping { get; private set; }

        /// <summary>
        /// The string the string mapping tab shows, null for none.
        /// </summary>
        public static RibbonStringInfo GetCurrentString()
        {
            return RibbonMappingStringTab.CurrentString;
        }

        /// <summary>
        /// With checkDrawing the drawing's mapping strings are looked at, else the configuration's
        /// mark of the string.
        /// </summary>
        public static bool GetIsUsedOnDrawing(RibbonStringInfo stringInfo, bool checkDrawing)
        {
            if (!checkDrawing)
            {
                return stringInfo.String.IsPlacedToDrawing;
            }

            var db = AcadUtility.ActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                return MappingString.GetFromDrawing(db, tr).Any(m => m.Id == stringInfo.Id);
            }
        }

        public static void SetHighlightMapping(bool highlight)
        {
            HighlightMapping = highlight;
        }
    }
}
