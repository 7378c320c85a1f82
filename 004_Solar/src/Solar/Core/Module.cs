using Newtonsoft.Json;
using Solar.Standalone.Classes;
using Solar.Standalone.Utilities;

namespace Solar.Core
{
    /// <summary>
    /// A PV module of the catalogue. Its sizes are kept in millimetres and read in the units of
    /// UnitsSettings; the electrical values are at standard test conditions, the temperature
    /// coefficients (MIsc, MPmpp, TVoc) in percent per °C.
    /// </summary>
    public class Module : IPriradorDataBaseEntry, IUnitsSupport
    {
        [JsonProperty("Width")]
        private double _width;

        [JsonProperty("Length")]
        private double _length;

        [JsonProperty("Thickness")]
        private double _thickness;

        public string DatabaseId { get; set; } = GuidTool.GenGuid();

        public bool IsUserCreated { get; set; }

        /// <summary>
        /// The catalogue gives all its modules its own settings, so they switch units together.
        /// </summary>
        [JsonIgnore]
        public UnitsSettings UnitsSettings { get; set; } = new UnitsSettings();

        public string Brand { get; set; }

        public string ModuleType { get; set; }

        /// <summary>
        /// The short side.
        /// </summary>
        [JsonIgnore]
        public double Width
        {
            get => UnitsSettings.ConvertMMUnrounded(_width);
            set => _width = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// The long side.
        /// </summary>
        [JsonIgnore]
        public double Length
        {
            get => UnitsSettings.ConvertMMUnrounded(_length);
            set => _length = UnitsSettings.ConvertToMMUnrounded(value);
        }

        [JsonIgnore]
        public double Thickness
        {
            get => UnitsSettings.ConvertMMUnrounded(_thickness);
            set => _thickness = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// Watts.
        /// </summary>
        public double Power { get; set; }

        public double MaxSystemVoltage { get; set; }

        public ModuleTechnology Technology { get; set; }

        public int CellsInSeries { get; set; }

        public int CellsInParallel { get; set; }

        public double MIsc { get; set; }

        public double MPmpp { get; set; }

        /// <summary>
        /// Kilograms.
        /// </summary>
        public double Weight { get; set; }

        public double Voc { get; set; }

        public double TVoc { get; set; }

        public double Isc { get; set; }

        public double Vmpp { get; set; }

        public double Impp { get; set; }

        /// <summary>
        /// The name of the block definition the module is drawn with; the detailed (beautified)
        /// and the west-facing forms each have a block of their own.
        /// </summary>
        public string GetBlockName(bool beautify, bool isWest)
        {
            return BlockRefNames.GetValidBlockName("Syrarel_Module_" + Brand + "_" + ModuleType + (beautify ? "_Detailed" : "") + (isWest ? "_West" : ""));
        }
    }
}
