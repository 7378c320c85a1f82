/*
 * Defines the JSON shapes used in ballast calculations. Request pieces include panel groups,
 * panels, roof areas and orography queries. Response pieces include per-group ballast results,
 * spreading data, errors and warnings. Every member is tied to a fixed key through JsonProperty,
 * so renaming a C# property leaves the wire format alone, while editing a key string changes it.
 * Several types reuse the keys "100" and "101" to split values between an inner and an outer roof
 * area. The classes hold no logic; Newtonsoft.Json fills and reads them through their public
 * accessors.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
  /// <summary>
  /// Pairs two RAZoneMapping tables, one under kg and one under tiles, so each amount is split by
  /// roof area in the same way.
  /// </summary>
  public class Ballast
  {
    [JsonProperty(PropertyName = "kg")]
    public RAZoneMapping Kilograms { get; set; }

    [JsonProperty(PropertyName = "tiles")]
    public RAZoneMapping Tiles { get; set; }
  }

    /// <summary>
    /// One ballast result entry. FullBallastResultJSON stores these by string key in its Ballast
    /// map.
    /// </summary>
    public class BallastResultJson
    {
        [JsonProperty(PropertyName = "theoreticalBallast")]
        public TheoreticalBallast TheoreticalBallast { get; set; }


        [JsonProperty(PropertyName = "relatedParameters")]
        public BallastComputationsRelatedParameters RelatedParameters { get; set; }

        [JsonProperty(PropertyName = "spreading")]
        public SpreadingResultJSON Spreading { get; set; }

        /// <summary>
        /// Errors is filled when JSON is read. Its getter is internal and ShouldSerializeErrors
        /// returns false, so Newtonsoft.Json never writes the errors key back out. Only code in
        /// this assembly can read the list.
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<BallastError> Errors { internal get; set; }
        public bool ShouldSerializeErrors() => false;
    }

    /// <summary>
    /// Collects a complete result: a RoofNENArea list plus three string-keyed maps. Two of the maps
    /// hold integer lists and one holds BallastResultJson entries.
    /// </summary>
    public class FullBallastResultJSON
    {
        [JsonProperty(PropertyName = "roofsNENAreas")]
        public List<RoofNENArea> RoofsNENArea { get; set; }

        [JsonProperty(PropertyName = "panelRoofAreas")]
        public Dictionary<string, List<int>> RoofAreasMap { get; set; }

        [JsonProperty(PropertyName = "panelZones")]
        public Dictionary<string, List<int>> PanelZonesMap { get; set; }

        [JsonProperty(PropertyName = "ballast")]
        public Dictionary<string, BallastResultJson> Ballast { get; set; }
    }

    public class CountrySpecificDataUK
    {
        [JsonProperty(PropertyName = "roughnessFactorUK")]
        public double RoughnessFactorUK { get; set; }

        [JsonProperty(PropertyName = "turbulenceIntensityUK")]
        public double TurbulenceIntensityUK { get; set; }

        [JsonProperty(PropertyName = "distanceToShoreline")]
        public double DistanceToShoreline { get; set; }

        [JsonProperty(PropertyName = "distanceToTownEdge")]
        public double DistanceToTownEdge { get; set; }
    }

    /// <summary>
    /// Shares the distanceToShoreline and distanceToTownEdge keys with CountrySpecificDataUK. It
    /// replaces the two UK factor doubles with an inTown flag and a building height.
    /// </summary>
    public class CountrySpecificDataUKtoSend
    {
        [JsonProperty(PropertyName = "inTown")]
        public bool IsInTown { get; set; }

        [JsonProperty(PropertyName = "buildingHeight")]
        public double BuildingHeight { get; set; }

        [JsonProperty(PropertyName = "distanceToShoreline")]
        public double DistanceToShoreline { get; set; }

        [JsonProperty(PropertyName = "distanceToTownEdge")]
        public double DistanceToTownEdge { get; set; }
    }

    public class SpreadingResultJSON
    {
        [JsonProperty(PropertyName = "lProfilesPerPanel")]
        public int LProfilesPerPanel { get; set; }

        [JsonProperty(PropertyName = "stacksPerLProfile")]
        public int StacksPerLProfile { get; set; }

        [JsonProperty(PropertyName = "overflowWeightPerPanel")]
        public Dictionary<string, double> OverflowWeightPerPanel { get; set; }

        /// <summary>
        /// Newtonsoft.Json writes dictionary keys as JSON property names. The int keys therefore
        /// appear as strings in the JSON and are parsed back to int when read.
        /// </summary>
        [JsonProperty(PropertyName = "requireStructStrength")]
        public Dictionary<int, int> RequireStructStrength { get; set; }

        [JsonProperty(PropertyName = "trays")]
        public List<int> Trays { get; set; }

        [JsonProperty(PropertyName = "lProfiles")]
        public List<int> LProfiles { get; set; }
    }

    /// <summary>
    /// A coordinate pair under the short keys lat and lng. OrographySmoothRequest uses it as
    /// BuildingLocation.
    /// </summary>
    public class LatLngLiteral
    {
        [JsonProperty(PropertyName = "lat")]
        public double Latitude { get; set; }

        [JsonProperty(PropertyName = "lng")]
        public double Longitude { get; set; }
    }

    /// <summary>
    /// An orography query built from slope lengths and a crest distance. EnvironmentType travels as
    /// a bare integer with no enum mapping.
    /// </summary>
    public class OrographyRuggedInput
    {
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        [JsonProperty(PropertyName = "roofHeight")]
        public double RoofHeight { get; set; }

        [JsonProperty(PropertyName = "effectiveHeightOrography")]
        public double EffectiveHeightOrography { get; set; }

        [JsonProperty(PropertyName = "lengthUpwindSlopeWindDirection")]
        public double LengthUpwindSlopeWindDirection { get; set; }

        [JsonProperty(PropertyName = "lengthDownwindSlopeWindDirection")]
        public double LengthDownwindSlopeWindDirection { get; set; }

        [JsonProperty(PropertyName = "siteHorizontalDistanceFromTopCrest")]
        public double SiteHorizontalDistanceFromTopCrest { get; set; }

        [JsonProperty(PropertyName = "environmentType")]
        public int EnvironmentType { get; set; }
    }

    /// <summary>
    /// An orography query that gives the building position as a LatLngLiteral instead of slope
    /// geometry.
    /// </summary>
    public class OrographySmoothRequest
    {
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        [JsonProperty(PropertyName = "roofHeight")]
        public double RoofHeight { get; set; }

        [JsonProperty(PropertyName = "buildingLocation")]
        public LatLngLiteral BuildingLocation { get; set; }
    }
    /// <summary>
    /// The error body that TalnotiaRequestSender.Result reads for status 500 replies. Result's
    /// message-only constructor also builds one, leaving Details null.
    /// </summary>
    public class CalculationError
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "details")]
        public CalculationErrorDetails Details { get; set; }
    }

    public class CalculationErrorDetails
    {
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }
    }

    /// <summary>
    /// Grouping switches for each roof area, under the same "100" and "101" keys that RAZoneMapping
    /// uses.
    /// </summary>
    public class RecordLayoutRoofArea
    {
        [JsonProperty(PropertyName = "100")]
        public GroupingOptions InnerGroupping { get; set; }

        [JsonProperty(PropertyName = "101")]
        public GroupingOptions OuterGroupping { get; set; }
    }

    /// <summary>
    /// JSON keys that begin with a digit cannot be C# identifiers. The properties therefore take an
    /// underscore prefix, and JsonProperty restores the exact key.
    /// </summary>
    public class GroupingOptions
    {
        [JsonProperty(PropertyName = "3")]
        public bool _3 { get; set; }

        [JsonProperty(PropertyName = "zonesExchange")]
        public bool ZonesExchange { get; set; }

        [JsonProperty(PropertyName = "2x2")]
        public bool _2x2 { get; set; }

        [JsonProperty(PropertyName = "2h")]
        public bool _2h { get; set; }

        [JsonProperty(PropertyName = "2v")]
        public bool _2v { get; set; }

        [JsonProperty(PropertyName = "2d")]
        public bool _2d { get; set; }
    }

    /// <summary>
    /// NextConnectedPanelGroupId holds another group's Id as a string, so groups are linked by id
    /// and not by object reference.
    /// </summary>
    public class PanelGroup
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "roofId")]
        public string RoofId { get; set; }

        [JsonProperty(PropertyName = "nextConnectedPanelGroupId")]
        public string NextConnectedPanelGroupId { get; set; }

        [JsonProperty(PropertyName = "needsBallastCalc")]
        public bool NeedsBallastCalc { get; set; }

        [JsonProperty(PropertyName = "panels")]
        public List<Panel> Panels { get; set; }

        [JsonProperty(PropertyName = "horizontalLinesCount")]
        public int HorizontalLinesCount { get; set; }

        [JsonProperty(PropertyName = "verticalLinesCount")]
        public int VerticalLinesCount { get; set; }

        [JsonProperty(PropertyName = "startPoint")]
        public Vector2 StartPoint { get; set; }

        [JsonProperty(PropertyName = "size")]
        public Vector2 Size { get; set; }

        [JsonProperty(PropertyName = "moduleInfo")]
        public ModuleInfo ModuleInfo { get; set; }

        [JsonProperty(PropertyName = "frameInfo")]
        public FrameInfo FrameInfo { get; set; }

        [JsonProperty(PropertyName = "portraitLayout")]
        public bool PortraitLayout { get; set; }

        [JsonProperty(PropertyName = "pvModulePositionCorrection")]
        public PositionCorrection PvModulePositionCorrection { get; set; }

        [JsonProperty(PropertyName = "ballastTileMLimit")]
        public int BallastTileMLimit { get; set; }

        [JsonProperty(PropertyName = "panelType")]
        public int PanelType { get; set; }

        /// <summary>
        /// With NullValueHandling.Ignore the key is left out when the list is null. An empty list
        /// is still written as [].
        /// </summary>
        [JsonProperty(PropertyName = "panelsWithMissingModules", NullValueHandling = NullValueHandling.Ignore)]
        public List<PartiallyFilledPanel> PanelsWithMissingModules { get; set; }
    }

    public class Panel
    {
        [JsonProperty(PropertyName = "idx")]
        public int Idx { get; set; }

        [JsonProperty(PropertyName = "absX")]
        public double AbsX { get; set; }

        [JsonProperty(PropertyName = "absY")]
        public double AbsY { get; set; }

        [JsonProperty(PropertyName = "hidden")]
        public bool Hidden { get; set; }
    }

    /// <summary>
    /// Each area field is a list of point lists, and the strict and conservative variants are
    /// carried side by side.
    /// </summary>
    public class RoofNENArea
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "innerRoofAreasNENStrict")]
        public List<List<Vector2>> InnerRoofAreasNENStrict { get; set; }

        [JsonProperty(PropertyName = "innerRoofAreasNENConservative")]
        public List<List<Vector2>> InnerRoofAreasNENConservative { get; set; }

    }

    public class BallastError
    {
        [JsonProperty(PropertyName = "reasonId")]
        public string ReasonId { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }
    }

    /// <summary>
    /// BallastError's code is a plain int. Here the code is a BallastInfoCode that
    /// StringEnumConverter writes and reads as its member name.
    /// </summary>
    public class BallastWarning
    {
        [JsonProperty(PropertyName = "code"), JsonConverter(typeof(StringEnumConverter))]
        public BallastInfoCode Code { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
    }

    public class PositionCorrection
    {
        [JsonProperty(PropertyName = "offset")]
        public Vector2 Offset { get; set; }

        [JsonProperty(PropertyName = "size")]
        public Vector2 Size { get; set; }
    }

    /// <summary>
    /// Splits string-keyed doubles between key "100" (RoofAreaInner) and key "101" (RoofAreaOuter).
    /// When a key is absent from the JSON, its property stays null.
    /// </summary>
    public class RAZoneMapping
    {
        [JsonProperty(PropertyName = "100")]
        public Dictionary<string, double> RoofAreaInner { get; set; }

        [JsonProperty(PropertyName = "101")]
        public Dictionary<string, double> RoofAreaOuter { get; set; }
    }

    /// <summary>
    /// Wraps the grouping switches under the grouping key of spreadingLProfile.
    /// </summary>
    public class SpreadLProfileOptions
    {
        [JsonProperty(PropertyName = "grouping")]
        public RecordLayoutRoofArea Grouping { get; set; }
    }
}
