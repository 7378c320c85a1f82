/*
 * Wind speed choices for Denmark. None is zero, and 24 to 27 m/s take the values one to four.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum DenmarkWindSpeed {
        [Description("Not chosen")]
        None = 0,
        [Description("24 m/s")]
        Speed24 = 1,
        [Description("25 m/s")]
        Speed25 = 2,
        [Description("26 m/s")]
        Speed26 = 3,
        [Description("27 m/s")]
        Speed27 = 4
    }
}
