/*
 * Snow zone choices for Poland, including mixed zones such as Zone 1|2. Values follow list order,
 * so Zone35 (8) sits between Zone4 (7) and Zone5 (9).
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum PolandSnowZone
    {
        [Description("Not chosen")]
        None = 0,
        [Description("Zone 1")]
        Zone1 = 1,
        [Description("Zone 1|2")]
        Zone12 = 2,
        [Description("Zone 2")]
        Zone2 = 3,
        [Description("Zone 2|3")]
        Zone23 = 4,
        [Description("Zone 3")]
        Zone3 = 5,
        [Description("Zone 3|4")]
        Zone34 = 6,
        [Description("Zone 4")]
        Zone4 = 7,
        [Description("Zone 3|5")]
        Zone35 = 8,
        [Description("Zone 5")]
        Zone5 = 9
    }
}
