using Solar.Standalone.Classes;
using Solar.Standalone.Utilities;

namespace Solar.Core
{
    /// <summary>
    /// A device of the catalogue that stands on the site in a box; the box's sizes are in
    /// millimetres.
    /// </summary>
    public abstract class Device : IPriradorDataBaseEntry
    {
        public string DatabaseId { get; set; } = GuidTool.GenGuid();

        public bool IsUserCreated { get; set; }

        public string Brand { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        public double Depth { get; set; }
    }
}
