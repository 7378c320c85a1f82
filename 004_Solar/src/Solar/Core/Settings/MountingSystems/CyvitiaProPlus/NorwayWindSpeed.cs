/*
 * Wind speed choices for Norway from 22 to 31 m/s in 1 m/s steps. None is zero, and each value is
 * the speed minus 21, so Speed26 is 5.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum NorwayWindSpeed
    {
        [Description("Not chosen")]
        None = 0,
        [Description("22 m/s")]
        Speed22 = 1,
        [Description("23 m/s")]
        Speed23 = 2,
        [Description("24 m/s")]
        Speed24 = 3,
        [Description("25 m/s")]
        Speed25 = 4,
        [Description("26 m/s")]
        Speed26 = 5,
        [Description("27 m/s")]
        Speed27 = 6,
        [Description("28 m/s")]
        Speed28 = 7,
        [Description("29 m/s")]
        Speed29 = 8,
        [Description("30 m/s")]
        Speed30 = 9,
        [Description("31 m/s")]
        Speed31 = 10
    }
}
