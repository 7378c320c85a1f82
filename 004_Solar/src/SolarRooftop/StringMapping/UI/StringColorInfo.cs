using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;

namespace SolarRooftop.StringMapping.UI
{
    /// <summary>
    /// What one colour of the string plan covers: the mapping strings of a string, an inverter or
    /// a string combiner box, and their modules.
    /// </summary>
    public class StringColorInfo
    {
        public string ID { get; set; }

        public short ArrayColorIndex { get; set; }

        public List<MappingString> MappingStrings { get; } = new List<MappingString>();

        /// <summary>
        /// The module references, those inside racks' blocks too.
        /// </summary>
        public List<ObjectId> Modules { get; } = new List<ObjectId>();
    }
}
