/*
 * Defines the JSON model for a report request. ReportInputJSON is the root and holds project
 * settings and string-keyed dictionaries of roofs, obstacles, modules, frames and segments. It
 * also holds the screenshot, timestamps, language and version strings. Segments and obstacles
 * point to other records through id strings such as RoofId, PvModuleId and FrameId, not through
 * object references. Geometry travels as Vector3 points and Box3 bounds. Every type is a property
 * bag for Newtonsoft.Json with a parameterless constructor. The only behaviour is that the
 * optional-page flags always read true and a null list of partially filled panels is left out of
 * the output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Solar.Core.Settings;
namespace SolarRooftop.MountingSystems.Talnotia.Json.Report
{
    
    /// <summary>
    /// Bounds given by a Min corner and a Max corner. Nothing checks that Min lies below Max on
    /// each axis, and both corners stay null until they are set because Vector3 is a class.
    /// </summary>
    public class Box3
    {
        Vector3 min;
        Vector3 max;
        public Box3()
        {
            
        }
        [JsonProperty(PropertyName = "min")]
        public Vector3 Min { get => min; set => min = value; }
        [JsonProperty(PropertyName = "max")]
        public Vector3 Max { get => max; set => max = value; }
    }
    /// <summary>
    /// The properties are written under the short keys "lat" and "lng" while the C# names are
    /// spelled out. The values are doubles with no range check.
    /// </summary>
    public class LatLngCoordinate
    {
        private double latitude;
        private double longitude;
        public LatLngCoordinate()
        { }
        [JsonProperty(PropertyName = "lat")]
        public double Latitude { get => latitude; set => latitude = value; }
        [JsonProperty(PropertyName = "lng")]
        public double Longitude { get => longitude; set => longitude = value; }
    }
    /// <summary>
    /// Outline of an obstacle as a list of 3D points, linked to a roof only by the RoofId string.
    /// Points is null until it is assigned.
    /// </summary>
    public class Obstacle
    {
        string id;
        string roofId;
        List<Vector3> points;
        public Obstacle()
        {
            
        }
        [JsonProperty(PropertyName = "id")]
        public string Id { get => id; set => id = value; }
        [JsonProperty(PropertyName = "roofId")]
        public string RoofId { get => roofId; set => roofId = value; }
        [JsonProperty(PropertyName = "points")]
        public List<Vector3> Points { get => points; set => points = value; }
    }
    public class OptionalPagesForReport
    {
        public OptionalPagesForReport()
        {

        }
        /// <summary>
        /// There are no plans for implementing other pages that might be 
        /// included in the reports, thus we leave the PointLoadOverview property
        /// to always be true to avoid prompting the user for decisions (to include or not
        /// the page in the report) that have only one answer.
        /// </summary>
        [JsonProperty(PropertyName = "strengthVerification")]
        public bool StrengthVerification { get => true; set {  } }
        /// <summary>
        /// The setter discards the incoming value, so a payload that sends false still reads back,
        /// and serializes again, as true.
        /// </summary>
        [JsonProperty(PropertyName = "pointLoadOverview")]
        public bool PointLoadOverview { get => true; set {} }
    }
    /// <summary>
    /// Project-wide inputs for the report. Fields ending in Idx are stored as plain ints with no
    /// range check, and an absent key leaves 0.
    /// </summary>
    public class ProjectProperties
    {
        private string projectName;
        private string projectAddress;
        private string companyName;
        private string reference;
        private double totalPower;
        private double ballastTileThicknessCM;
        private double ballastTileWeightKG;
        private string logo;
        private string country;
        private int basicWindSpeedIdx;
        private double altitudeAboveSea;
        private int designLifetime;
        private int consequenceClassIdx;
        private int terrainCategoryIdx;
        private int snowZoneIdx;
        private double orographyFactor;
        private LoadCase loadCase;
        private string tcMap;
        /// <summary>
        /// Nullable, so a missing or null value stays null instead of becoming 0. Because no
        /// NullValueHandling is set here, Newtonsoft writes null back as JSON null.
        /// </summary>
        private int? maxModuleLoadCapacityFront;
        private int? maxModuleLoadCapacityBack;
        private LatLngCoordinate projectCoordinate;
        public ProjectProperties()
        { }
        [JsonProperty(PropertyName = "projectName")]
        public string ProjectName { get => projectName; set => projectName = value; }
        [JsonProperty(PropertyName = "projectAddress")]
        public string ProjectAddress { get => projectAddress; set => projectAddress = value; }
        [JsonProperty(PropertyName = "companyName")]
        public string CompanyName { get => companyName; set => companyName = value; }
        [JsonProperty(PropertyName = "reference")]
        public string Reference { get => reference; set => reference = value; }
        [JsonProperty(PropertyName = "totalPower")]
        public double TotalPower { get => totalPower; set => totalPower = value; }
        [JsonProperty(PropertyName = "ballastTileThicknessCM")]
        public double BallastTileThicknessCM { get => ballastTileThicknessCM; set => ballastTileThicknessCM = value; }
        [JsonProperty(PropertyName = "ballastTileWeightKG")]
        public double BallastTileWeightKG { get => ballastTileWeightKG; set => ballastTileWeightKG = value; }
        [JsonProperty(PropertyName = "logo")]
        public string Logo { get => logo; set => logo = value; }
        [JsonProperty(PropertyName = "country")]
        public string Country { get => country; set => country = value; }
        [JsonProperty(PropertyName = "basicWindSpeedIdx")]
        public int BasicWindSpeedIdx { get => basicWindSpeedIdx; set => basicWindSpeedIdx = value; }
        [JsonProperty(PropertyName = "altitudeAboveSea")]
        public double AltitudeAboveSea { get => altitudeAboveSea; set => altitudeAboveSea = value; }
        /// <summary>
        /// The C# name DesignLifeTime differs in case from the field and from the JSON key
        /// "designLifetime". Only the JsonProperty name matters in the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "designLifetime")]
        public int DesignLifeTime { get => designLifetime; set => designLifetime = value; }
        [JsonProperty(PropertyName = "consequenceClassIdx")]
        public int ConsequenceClassIdx { get => consequenceClassIdx; set => consequenceClassIdx = value; }
        [JsonProperty(PropertyName = "terrainCategoryIdx")]
        public int TerrainCategoryIdx { get => terrainCategoryIdx; set => terrainCategoryIdx = value; }
        [JsonProperty(PropertyName = "snowZoneIdx")]
        public int SnowZoneIdx { get => snowZoneIdx; set => snowZoneIdx = value; }
        [JsonProperty(PropertyName = "orographyFactor")]
        public double OrographyFactor { get => orographyFactor; set => orographyFactor = value; }
        [JsonProperty(PropertyName = "loadCase")]
        public LoadCase LoadCase { get => loadCase; set => loadCase = value; }
        [JsonProperty(PropertyName = "tcMap")]
        public string TcMap { get => tcMap; set => tcMap = value; } 
        [JsonProperty(PropertyName = "maxModuleLoadCapacityFront")]
        public int? MaxModuleLoadCapacityFront { get => maxModuleLoadCapacityFront; set => maxModuleLoadCapacityFront = value; }
        [JsonProperty(PropertyName = "maxModuleLoadCapacityBack")]
        public int? MaxModuleLoadCapacityBack { get => maxModuleLoadCapacityBack; set => maxModuleLoadCapacityBack = value; }
        [JsonProperty(PropertyName = "projectCoordinate")]
        public LatLngCoordinate ProjectCoordinate { get => projectCoordinate; set => projectCoordinate = value; }
    }
    /// <summary>
    /// Root of the report payload. Each dictionary is keyed by string and stays null when its key
    /// is missing from the JSON, so a caller must null-check before iterating.
    /// </summary>
    public class ReportInputJSON
    {
        private ProjectProperties project;
        private Dictionary<string, Roof> roofs;
        private Dictionary<string, Obstacle> obstacles;
        private Dictionary<string, ModuleInfo> modules;
        private Dictionary<string, FrameInfo> frames ;
        /// <summary>
        /// Screenshot, time and version values are plain strings, and no date parsing or format
        /// check happens on read.
        /// </summary>
        private string screenshot;
        private string appVersion;
        private string saveTime;
        private string creationTime;
        private string translationLangCode;
        /// <summary>
        /// Created up front so that a payload without addPages still yields an object whose flags
        /// read true. An explicit JSON null for addPages replaces it with null.
        /// </summary>
        private OptionalPagesForReport addPages = new OptionalPagesForReport();
        private Dictionary<string, SegmentJSON> segments;
        /// <summary>
        /// Typed as object, so any JSON shape under "ballastMS" is accepted. Newtonsoft stores it
        /// as a JSON token rather than as a ballast class, and on output it writes back whatever
        /// object was assigned.
        /// </summary>
        private object ballast;
        /// <summary>
        /// Backs EnvironmentVersion despite its shorter name. In the same way, ballast1 backs
        /// BallastVersion ("ballastVersion") and not the Ballast property.
        /// </summary>
        private string environment;
        private string ballast1;
        private string createdBy;
        public ReportInputJSON()
        { }
        [JsonProperty(PropertyName = "project")]
        public ProjectProperties Project { get => project; set => project = value; }
        [JsonProperty(PropertyName = "roofs")]
        public Dictionary<string,Roof> Roofs { get => roofs; set => roofs = value; }
        [JsonProperty(PropertyName = "obstacles")]
        public Dictionary<string,Obstacle> Obstacles { get => obstacles; set => obstacles = value; }
        [JsonProperty(PropertyName = "modules")]
        public Dictionary<string,ModuleInfo> Modules { get => modules; set => modules = value; }
        [JsonProperty(PropertyName = "frames")]
        public Dictionary<string,FrameInfo> Frames { get => frames; set => frames = value; }
        [JsonProperty(PropertyName = "screenshot")]
        public string Screenshot { get => screenshot; set => screenshot = value; }
        [JsonProperty(PropertyName = "appVersion")]
        public string AppVersion { get => appVersion; set => appVersion = value; }
        [JsonProperty(PropertyName = "saveTime")]
        public string SaveTime { get => saveTime; set => saveTime = value; }
        [JsonProperty(PropertyName = "creationTime")]
        public string CreationTime { get => creationTime; set => creationTime = value; }
        [JsonProperty(PropertyName = "translationLangCode")]
        public string TranslationLangCode { get => translationLangCode; set => translationLangCode = value; }
        [JsonProperty(PropertyName = "addPages")]
        public OptionalPagesForReport AddPages { get => addPages; set => addPages = value; }
        [JsonProperty(PropertyName = "segments")]
        public Dictionary<string,SegmentJSON> Segments { get => segments; set => segments = value; }
        [JsonProperty(PropertyName = "ballastMS")]
        public object Ballast { get => ballast; set => ballast = value; }
        [JsonProperty(PropertyName = "environmentVersion")]
        public string EnvironmentVersion { get => environment; set => environment = value; }
        [JsonProperty(PropertyName = "ballastVersion")]
        public string BallastVersion { get => ballast1; set => ballast1 = value; }
        [JsonProperty(PropertyName = "createdBy")]
        public string CreatedBy { get => createdBy; set => createdBy = value; }
    }
    /// <summary>
    /// A segment record: the ids of its roof, module and frame, a bounding box, and line counts
    /// with their maxima. No code here keeps the counts within those maxima.
    /// </summary>
    public class SegmentJSON
    {
        string id;
        string label;
        string roofId;
        string pvModuleId;
        string frameId;
        Box3 box;
        int horizontalLinesCount;
        int verticalLinesCount;
        int maxHorizontalLinesCount;
        int maxVerticalLinesCount;
        /// <summary>
        /// The neighbour links are id strings that may be null, and under default settings a null
        /// id is written as JSON null.
        /// </summary>
        string prevConnectedSegmentId;
        string nextConnectedSegmentId;
        /// <summary>
        /// PanelVisible is a flat int list, and no code ties its length to the line counts.
        /// </summary>
        List<int> panelVisible;
        List<PartiallyFilledPanel> panelsWithMissingModules;
        public SegmentJSON()
        { }
        [JsonProperty(PropertyName = "id")]
        public string Id { get => id; set => id = value; }
        [JsonProperty(PropertyName = "label")]
        public string Label { get => label; set => label = value; }
        [JsonProperty(PropertyName = "roofId")]
        public string RoofId { get => roofId; set => roofId = value; }
        [JsonProperty(PropertyName = "pvModuleId")]
        public string PvModuleId { get => pvModuleId; set => pvModuleId = value; }
        [JsonProperty(PropertyName = "frameId")]
        public string FrameId { get => frameId; set => frameId = value; }
        [JsonProperty(PropertyName = "box")]
        public Box3 Box { get => box; set => box = value; }
        [JsonProperty(PropertyName = "horizontalLinesCount")]
        public int HorizontalLinesCount { get => horizontalLinesCount; set => horizontalLinesCount = value; }
        [JsonProperty(PropertyName = "verticalLinesCount")]
        public int VerticalLinesCount { get => verticalLinesCount; set => verticalLinesCount = value; }
        [JsonProperty(PropertyName = "maxHorizontalLinesCount")]
        public int MaxHorizontalLinesCount { get => maxHorizontalLinesCount; set => maxHorizontalLinesCount = value; }
        [JsonProperty(PropertyName = "maxVerticalLinesCount")]
        public int MaxVerticalLinesCount { get => maxVerticalLinesCount; set => maxVerticalLinesCount = value; }
        [JsonProperty(PropertyName = "prevConnectedSegmentId")]
        public string PrevConnectedSegmentId { get => prevConnectedSegmentId; set => prevConnectedSegmentId = value; }
        [JsonProperty(PropertyName = "nextConnectedSegmentId")]
        public string NextConnectedSegmentId { get => nextConnectedSegmentId; set => nextConnectedSegmentId = value; }
        [JsonProperty(PropertyName = "panelVisible")]
        public List<int> PanelVisible { get => panelVisible; set => panelVisible = value; }

        /// <summary>
        /// NullValueHandling.Ignore drops the key when the list is null, so a segment without
        /// partially filled panels emits no panelsWithMissingModules key. An empty list is still
        /// written as [].
        /// </summary>
        [JsonProperty(PropertyName = "panelsWithMissingModules", NullValueHandling = NullValueHandling.Ignore)]
        public List<PartiallyFilledPanel> PanelsWithMissingModules { get => panelsWithMissingModules; set => panelsWithMissingModules = value; }
    }

    /// <summary>
    /// Vector3 is a class rather than a struct, so two boxes or obstacles given the same instance
    /// share it, and a change made through one shows in the other.
    /// </summary>
    public class Vector3
    {
        double x;
        double y;
        double z;

        /// <summary>
        /// The parameterless constructor lets Newtonsoft create the object and fill x, y and z
        /// through the properties. Any axis left absent stays 0.
        /// </summary>
        public Vector3()
        {
        }
        /// <summary>
        /// Assigns through the properties; for example, new Vector3(1, 2, 3) serializes as
        /// {"x":1.0,"y":2.0,"z":3.0}.
        /// </summary>
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        [JsonProperty(PropertyName = "x")]
        public double X { get => x; set => x = value; }
        [JsonProperty(PropertyName = "y")]
        public double Y { get => y; set => y = value; }
        [JsonProperty(PropertyName = "z")]
        public double Z { get => z; set => z = value; }
    }
}
