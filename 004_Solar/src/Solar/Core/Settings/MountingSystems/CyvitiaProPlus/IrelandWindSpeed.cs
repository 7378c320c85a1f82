/*
 * Wind speed choices for Ireland in 0.5 m/s steps. None is zero, and 25 to 28 m/s map to one to
 * seven, so Speed26_5 is 4.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum IrelandWindSpeed {
        [Description("Not chosen")]
        None = 0,
        [Description("25 m/s")]
        Speed25 = 1,
        [Description("25.5 m/s")]
        Speed25_5 = 2,
        [Description("26 m/s")]
        Speed26 = 3,
        [Description("26.5 m/s")]
        Speed26_5 = 4,
        [Description("27 m/s")]
        Speed27 = 5,
        [Description("27.5 m/s")]
        Speed27_5 = 6,
        [Description("28 m/s")]
        Speed28 = 7
    }
}
