/*
 * Snow zone choices for Germany. None is zero, and the zones, including the a variants, count up
 * in list order, so Zone1a is 2.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum GermanySnowZone
    {
        [Description("Not chosen")]
        None = 0,
        [Description("Zone 1")]
        Zone1 = 1,
        [Description("Zone 1a")]
        Zone1a = 2,
        [Description("Zone 2")]
        Zone2 = 3,
        [Description("Zone 2a")]
        Zone2a = 4,
        [Description("Zone 3")]
        Zone3 = 5
    }
}
