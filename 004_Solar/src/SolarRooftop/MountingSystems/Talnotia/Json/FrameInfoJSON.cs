/*
 * Describes frame, module and partially filled panel records as plain Newtonsoft.Json data
 * objects, each with a parameterless constructor and properties mapped to camelCase JSON names.
 * Report segments in ReportJSONCL refer to frames and modules through string ids, and they list
 * partially filled panels by position. No member validates or derives a value, so whatever the
 * JSON holds is stored as it is.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace SolarRooftop.MountingSystems.Talnotia.Json
{
    public class FrameInfo
    {
        string id;
        double tilt;
        double pitch;
        /// <summary>
        /// PanelType is a plain int with no enum mapping here, so any integer in the JSON is
        /// accepted.
        /// </summary>
        int panelType;
        string orientation;
        string label;
        double panelToPanelSpace;
        PassageType passageType;
        public FrameInfo()
        { }

        [JsonProperty(PropertyName = "id")]
        public string Id { get => id; set => id = value; }
        [JsonProperty(PropertyName = "tilt")]
        public double Tilt { get => tilt; set => tilt = value; }
        [JsonProperty(PropertyName = "pitch")]
        public double Pitch { get => pitch; set => pitch = value; }
        [JsonProperty(PropertyName = "panelType")]
        public int PanelType { get => panelType; set => panelType = value; }
        [JsonProperty(PropertyName = "orientation")]
        public string Orientation { get => orientation; set => orientation = value; }
        [JsonProperty(PropertyName = "label")]
        public string Label { get => label; set => label = value; }
        [JsonProperty(PropertyName = "panelToPanelSpace")]
        public double PanelToPanelSpace { get => panelToPanelSpace; set => panelToPanelSpace = value; }
        /// <summary>
        /// StringEnumConverter writes PassageType as the enum member's name rather than its number,
        /// and on reading it resolves that name back to the member.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(PropertyName = "passageType")]
        public PassageType PassageType { get => passageType; set => passageType = value; }
    }

    public class ModuleInfo
    {
        string id;
        string name;
        /// <summary>
        /// No units are applied in code, and the values are copied straight to and from JSON
        /// doubles. A key that is absent leaves 0.
        /// </summary>
        double powerWp;
        double weight;
        double width;
        double length;
        double thickness;
        public ModuleInfo()
        { }

        [JsonProperty(PropertyName = "id")]
        public string Id { get => id; set => id = value; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get => name; set => name = value; }
        [JsonProperty(PropertyName = "powerWp")]
        public double PowerWp { get => powerWp; set => powerWp = value; }
        [JsonProperty(PropertyName = "weight")]
        public double Weight { get => weight; set => weight = value; }
        [JsonProperty(PropertyName = "width")]
        public double Width { get => width; set => width = value; }
        [JsonProperty(PropertyName = "length")]
        public double Length { get => length; set => length = value; }
        [JsonProperty(PropertyName = "thickness")]
        public double Thickness { get => thickness; set => thickness = value; }
    }

    /// <summary>
    /// Marks one panel in a segment that lacks a module: IdxInSegment selects the panel and
    /// MissingModuleIdx selects the module slot. Both fields default to 0, so an absent key cannot
    /// be told apart from index 0.
    /// </summary>
    public class PartiallyFilledPanel
    {
        private int idxInSegment;
        private int missingModuleIdx;
        public PartiallyFilledPanel()
        {
            
        }
        [JsonProperty(PropertyName = "idxInSegment")]
        public int IdxInSegment { get => idxInSegment; set => idxInSegment = value; }
        [JsonProperty(PropertyName = "missingModuleIdx")]
        public int MissingModuleIdx { get => missingModuleIdx; set => missingModuleIdx = value; }
    }
}
