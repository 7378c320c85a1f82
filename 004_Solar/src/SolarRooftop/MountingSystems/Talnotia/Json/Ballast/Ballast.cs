using Newtonsoft.Json;

namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
  /// <summary>
  /// Ballast per roof zone, both as mass and as number of tiles.
  /// </summary>
  public class Ballast
  {
    [JsonProperty(PropertyName = "kg")]
    public RAZoneMapping Kilograms { get; set; }

    [JsonProperty(PropertyName = "tiles")]
    public RAZoneMapping Tiles { get; set; }
  }
}
