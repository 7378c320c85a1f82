using System;
using Newtonsoft.Json;
using Solar.Standalone.Classes;
using Solar.Standalone.GlobalTypes.Colors;
using Solar.Standalone.GlobalTypes.Data;
using Solar.Standalone.Utilities;

namespace Solar.Core
{
    /// <summary>
    /// A ground-mount rack (a table of modules on piles) of the catalogue. The modules stand in
    /// ModuleHorizontalCount columns along the rack and ModuleVerticalCount rows up its slope,
    /// tilted by Angle degrees. Distances are kept in millimetres and read in the units of
    /// UnitsSettings; the sizes below the stored values are worked out from them and the module.
    /// </summary>
    public class Rack : IPriradorDataBaseEntry, IUnitsSupport
    {
        [JsonProperty("ModuleBetweenDistanceVert")]
        private double _moduleBetweenDistanceVert;

        [JsonProperty("VerticalOffsetModules")]
        private double _verticalOffsetModules;

        [JsonProperty("HorizontalOffsetModules")]
        private double _horizontalOffsetModules;

        [JsonProperty("PilesBetweenDistance")]
        private double _pilesBetweenDistance;

        [JsonProperty("PilesTopDistance")]
        private double _pilesTopDistance;

        [JsonProperty("PilesMiddleDistance")]
        private double _pilesMiddleDistance;

        [JsonProperty("PilesBottomDistance")]
        private double _pilesBottomDistance;

        [JsonProperty("DepthParameter")]
        private double _depthParameter;

        [JsonProperty("HeightBottomSide")]
        private double _heightBottomSide;

        [JsonProperty("RackBetweenDistance")]
        private double _rackBetweenDistance;

        [JsonProperty("RowPitch")]
        private double _rowPitch;

        private Module _module;

        public string DatabaseId { get; set; } = GuidTool.GenGuid();

        public bool IsUserCreated { get; set; }

        [JsonIgnore]
        public UnitsSettings UnitsSettings { get; } = new UnitsSettings();

        public string Name { get; set; }

        /// <summary>
        /// The catalogue id of the module the rack carries.
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// Setting the module also sets ModuleId.
        /// </summary>
        [JsonIgnore]
        public Module Module
        {
            get => _module;
            set
            {
                _module = value;
                ModuleId = value?.DatabaseId;
            }
        }

        /// <summary>
        /// Two faces back to back, one facing east and one west.
        /// </summary>
        public bool IsEastWest { get; set; }

        public bool IsSingleAxisTracker { get; set; }

        /// <summary>
        /// Degrees the tracker's axis rises along the rack.
        /// </summary>
        public double AxisTilt { get; set; }

        /// <summary>
        /// Degrees the tracker turns its modules at most.
        /// </summary>
        public double TrackerTilt { get; set; }

        /// <summary>
        /// Degrees the modules are tilted from the horizontal.
        /// </summary>
        public double Angle { get; set; }

        public ModuleOrientation ModuleOrient { get; set; }

        public int ModuleVerticalCount { get; set; }

        public int ModuleHorizontalCount { get; set; }

        /// <summary>
        /// Piles in a row along the rack.
        /// </summary>
        public int NumberOfPile { get; set; }

        public PileType PileType { get; set; }

        /// <summary>
        /// The text the rack's label shows.
        /// </summary>
        public string TextParameter { get; set; }

        /// <summary>
        /// The gap between modules along the rack in millimetres; -1 when it is not set, which
        /// means no gap.
        /// </summary>
        public double ModuleBetweenDistance { get; set; }

        public SerializableColor SerializableColorBase { get; set; } = new SerializableColor(IndexableColor.FromIndex(Aci.Blue));

        [JsonIgnore]
        public IndexableColor ColorBase
        {
            get => SerializableColorBase.IndexableColor;
            set => SerializableColorBase = new SerializableColor(value);
        }

        /// <summary>
        /// The gap between the rows of modules up the slope.
        /// </summary>
        [JsonIgnore]
        public double ModuleBetweenDistanceVert
        {
            get => UnitsSettings.ConvertMMUnrounded(_moduleBetweenDistanceVert);
            set => _moduleBetweenDistanceVert = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// The margin between the modules and the front (and back) edge of the rack.
        /// </summary>
        [JsonIgnore]
        public double VerticalOffsetModules
        {
            get => UnitsSettings.ConvertMMUnrounded(_verticalOffsetModules);
            set => _verticalOffsetModules = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// The margin between the modules and each end of the rack.
        /// </summary>
        [JsonIgnore]
        public double HorizontalOffsetModules
        {
            get => UnitsSettings.ConvertMMUnrounded(_horizontalOffsetModules);
            set => _horizontalOffsetModules = UnitsSettings.ConvertToMMUnrounded(value);
        }

        [JsonIgnore]
        public double PilesBetweenDistance
        {
            get => UnitsSettings.ConvertMMUnrounded(_pilesBetweenDistance);
            set => _pilesBetweenDistance = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// Across the rack, from its upper edge to the upper piles.
        /// </summary>
        [JsonIgnore]
        public double PilesTopDistance
        {
            get => UnitsSettings.ConvertMMUnrounded(_pilesTopDistance);
            set => _pilesTopDistance = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// Across the rack, from the upper piles to the lower ones.
        /// </summary>
        [JsonIgnore]
        public double PilesMiddleDistance
        {
            get => UnitsSettings.ConvertMMUnrounded(_pilesMiddleDistance);
            set => _pilesMiddleDistance = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// Across the rack, from its lower edge to the lower piles.
        /// </summary>
        [JsonIgnore]
        public double PilesBottomDistance
        {
            get => UnitsSettings.ConvertMMUnrounded(_pilesBottomDistance);
            set => _pilesBottomDistance = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// How deep the piles go into the ground.
        /// </summary>
        [JsonIgnore]
        public double DepthParameter
        {
            get => UnitsSettings.ConvertMMUnrounded(_depthParameter);
            set => _depthParameter = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// The height of the lower edge of the modules above the ground.
        /// </summary>
        [JsonIgnore]
        public double HeightBottomSide
        {
            get => UnitsSettings.ConvertMMUnrounded(_heightBottomSide);
            set => _heightBottomSide = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// The gap between neighbouring racks of a row in a layout.
        /// </summary>
        [JsonIgnore]
        public double RackBetweenDistance
        {
            get => UnitsSettings.ConvertMMUnrounded(_rackBetweenDistance);
            set => _rackBetweenDistance = UnitsSettings.ConvertToMMUnrounded(value);
        }

        /// <summary>
        /// From the front of one row of a layout to the front of the next; a pitch shorter than
        /// the rack's depth in plan puts the rows back to back.
        /// </summary>
        [JsonIgnore]
        public double RowPitch
        {
            get => UnitsSettings.ConvertMMUnrounded(_rowPitch);
            set => _rowPitch = UnitsSettings.ConvertToMMUnrounded(value);
        }

        [JsonIgnore]
        public double ModuleLength => ModuleSize(Module.Length);

        [JsonIgnore]
        public double ModuleWidth => ModuleSize(Module.Width);

        [JsonIgnore]
        public double ModuleBetweenDistanceHorz => UnitsSettings.ConvertMMUnrounded(Math.Max(ModuleBetweenDistance, 0));

        /// <summary>
        /// Along the rack: the module columns with their gaps and a margin at each end.
        /// </summary>
        [JsonIgnore]
        public double Length
        {
            get
            {
                var moduleAlong = ModuleOrient == ModuleOrientation.Landscape ? ModuleLength : ModuleWidth;
                return 2 * HorizontalOffsetModules + ModuleHorizontalCount * moduleAlong + Math.Max(ModuleHorizontalCount - 1, 0) * ModuleBetweenDistanceHorz;
            }
        }

        /// <summary>
        /// Up the slope of one face: the module rows with their gaps and a margin at each edge.
        /// </summary>
        [JsonIgnore]
        public double Depth
        {
            get
            {
                var moduleAcross = ModuleOrient == ModuleOrientation.Landscape ? ModuleWidth : ModuleLength;
                return 2 * VerticalOffsetModules + ModuleVerticalCount * moduleAcross + Math.Max(ModuleVerticalCount - 1, 0) * ModuleBetweenDistanceVert;
            }
        }

        /// <summary>
        /// The depth of one face seen from above.
        /// </summary>
        [JsonIgnore]
        public double DepthProjectionHorz => Depth * Math.Cos(Angle * Math.PI / 180);

        [JsonIgnore]
        public double HeightTopSide => HeightBottomSide + Depth * Math.Sin(Angle * Math.PI / 180);

        /// <summary>
        /// From each end of the rack to its first pile, the piles being centred along it.
        /// </summary>
        [JsonIgnore]
        public double PilesDistanceToEdges => (Length - Math.Max(NumberOfPile - 1, 0) * PilesBetweenDistance) / 2;

        /// <summary>
        /// The ground the rack covers seen from above, both faces of an east-west rack.
        /// </summary>
        [JsonIgnore]
        public double RackProjectedArea => Length * DepthProjectionHorz * (IsEastWest ? 2 : 1);

        /// <summary>
        /// The layer the outlines of the rack's instances are drawn on.
        /// </summary>
        public string GetOutlineLayerName()
        {
            return BlockRefNames.GetValidBlockName("Syrarel_Rack_" + Name);
        }

        /// <summary>
        /// A module size in the rack's units, whatever units the module is read in.
        /// </summary>
        private double ModuleSize(double size)
        {
            return UnitsSettings.ConvertMMUnrounded(Module.UnitsSettings.ConvertToMMUnrounded(size));
        }
    }
}
