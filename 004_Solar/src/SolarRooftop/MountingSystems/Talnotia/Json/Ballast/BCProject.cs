/*
 * Holds project-wide site and product settings that are sent as the project object of a ballast
 * calculation input. Many of these settings are integer indices rather than values. What an index
 * means depends on the list it points into, and this class does not carry those lists.
 * Newtonsoft.Json fills and reads the public properties directly, and there is no validation or
 * defaulting beyond the type defaults.
 */
using Newtonsoft.Json;

namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
  public class BCProject
  {
    [JsonProperty(PropertyName = "country")]
    public string Country { get; set; }

    [JsonProperty(PropertyName = "terrainCategoryIdx")]
    public int TerrainCategoryIdx { get; set; }

    [JsonProperty(PropertyName = "snowTopographyIdx")]
    public int SnowTopographyIdx { get; set; }

    [JsonProperty(PropertyName = "snowZoneIdx")]
    public int SnowZoneIdx { get; set; }

    [JsonProperty(PropertyName = "basicWindSpeedIdx")]
    public int BasicWindSpeedIdx { get; set; }

    [JsonProperty(PropertyName = "altitudeAboveSea")]
    public double AltitudeAboveSea { get; set; }

    /// <summary>
    /// The JSON key is designLifetime while the property is DesignLifeTime; the attribute string,
    /// not the C# name, decides the key that is written.
    /// </summary>
    [JsonProperty(PropertyName = "designLifetime")]
    public double DesignLifeTime { get; set; }

    /// <summary>
    /// The four kFI keys keep the spelling given in their attributes on output, whatever the Kfi
    /// property names are, so editing these strings changes the wire format.
    /// </summary>
    [JsonProperty(PropertyName = "kFIIdx")]
    public int KfiIdx { get; set; }

    [JsonProperty(PropertyName = "kFI2Idx")]
    public int Kfi2Idx { get; set; }

    [JsonProperty(PropertyName = "kFI3Idx")]
    public int Kfi3Idx { get; set; }

    [JsonProperty(PropertyName = "kFI4Idx")]
    public int Kfi4Idx { get; set; }

    [JsonProperty(PropertyName = "maxModuleLoadCapacityFront")]
    public double MaxModuleLoadCapacityFront { get; set; }

    [JsonProperty(PropertyName = "maxModuleLoadCapacityBack")]
    public double MaxModuleLoadCapacityBack { get; set; }

    /// <summary>
    /// The KG and CM suffixes appear in both the keys and the property names. This class does not
    /// convert between units.
    /// </summary>
    [JsonProperty(PropertyName = "ballastTileWeightKG")]
    public double BallastTileWeightKG { get; set; }

    [JsonProperty(PropertyName = "ballastTileThicknessCM")]
    public double BallastTileThicknessCM { get; set; }

    [JsonProperty(PropertyName = "snowLoadIncreases")]
    public bool SnowLoadIncreases { get; set; }

    [JsonProperty(PropertyName = "orographyFactor")]
    public double OrographyFactor { get; set; }

    [JsonProperty(PropertyName = "surroundingTerrain")]
    public int SurroundingTerrain { get; set; }

    [JsonProperty(PropertyName = "resistanceOfCentralClamp")]
    public double ResistanceOfCentralClamp { get; set; }

    [JsonProperty(PropertyName = "resistanceOfClampAtEndOfRow")]
    public double ResistanceOfClampAtEndOfRow { get; set; }
  }
}
