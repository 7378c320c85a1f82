/*
 * Root object of a ballast calculation request. It combines project settings, roofs, panel groups
 * and defaults under the keys project, roofs, panelGroups and defaults.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
  public class BallastCalculationInput
  {
    [JsonProperty(PropertyName = "project")]
    public BCProject Project { get; set; }

    [JsonProperty(PropertyName = "roofs")]
    public List<Roof> Roofs { get; set; }

    [JsonProperty(PropertyName = "panelGroups")]
    public List<PanelGroup> PanelGroups { get; set; }

    [JsonProperty(PropertyName = "defaults")]
    public BCDefaults Defaults { get; set; }
  }
}
