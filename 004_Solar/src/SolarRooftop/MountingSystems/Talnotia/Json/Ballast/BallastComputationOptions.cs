/*
 * Options read from ballastCalcOptions in BCDefaults: LProfile spreading grouping settings and the
 * lProfilesOnly switch.
 */
using Newtonsoft.Json;

namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
  public class BallastComputationOptions
  {
    [JsonProperty(PropertyName = "spreadingLProfile")]
    public SpreadLProfileOptions SpreadingLProfile { get; set; }

    [JsonProperty(PropertyName = "lProfilesOnly")]
    public bool LProfilesOnly { get; set; }
  }
}
