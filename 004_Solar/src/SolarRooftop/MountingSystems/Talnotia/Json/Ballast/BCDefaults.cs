/*
 * Holds the defaults block of a ballast calculation input: two RAZoneMapping tables and the
 * computation options, each under a fixed camelCase key.
 */
using Newtonsoft.Json;

namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
  public class BCDefaults
  {
    [JsonProperty(PropertyName = "ballastRoundingNS")]
    public RAZoneMapping BallastRoundingNS { get; set; }

    [JsonProperty(PropertyName = "ballastRoundingEW")]
    public RAZoneMapping BallastRoundingEW { get; set; }

    [JsonProperty(PropertyName = "ballastCalcOptions")]
    public BallastComputationOptions BallastCalcOptions { get; set; }
  }
}
