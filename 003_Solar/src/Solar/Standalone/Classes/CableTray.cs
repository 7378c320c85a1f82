/*
 * Keeps one cable tray entry: a name, three sizes, two colours that start by layer, and an id made
 * fresh for each new object.
 */
using Solar.Standalone.GlobalTypes.Colors;
using Solar.Standalone.Utilities;

namespace Solar.Standalone.Classes
{
    /// <summary>
    /// A cable tray of the catalogue; its sizes are in millimetres.
    /// </summary>
    public class CableTray : IPriradorDataBaseEntry
    {
        /// <summary>
        /// Every new instance gets a new GUID, and assigning the property replaces it.
        /// </summary>
        public string DatabaseId { get; set; } = GuidTool.GenGuid();

        public bool IsUserCreated { get; set; }

        public string Name { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double Length { get; set; }

        public IndexableColor PrimaryColor { get; set; } = IndexableColor.ByLayer;

        public IndexableColor SecondaryColor { get; set; } = IndexableColor.ByLayer;
    }
}
