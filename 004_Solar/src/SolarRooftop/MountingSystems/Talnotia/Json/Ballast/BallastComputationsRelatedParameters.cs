/*
 * Carries the continuous row and rail counts plus a list of integer indices. It is returned inside
 * each BallastResultJson as relatedParameters.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
  public class BallastComputationsRelatedParameters
  {
    [JsonProperty(PropertyName = "continuousRowsCount")]
    public int ContinuousRowsCount { get; set; }

    [JsonProperty(PropertyName = "continuousRailsCount")]
    public int ContinuousRailsCount { get; set; }

    [JsonProperty(PropertyName = "unfinishedRailsIdxs")]
    public List<int> UnfinishedRailsIdxs { get; set; }
  }
}
