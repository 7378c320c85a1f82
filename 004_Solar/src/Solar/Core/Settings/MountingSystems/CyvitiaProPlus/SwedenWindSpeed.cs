/*
 * Wind speed choices for Sweden from 21 to 26 m/s. None is zero, and each value is the speed minus
 * 20, so Speed24 is 4 and Speed26 is 6.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    [SuppressMessage("Design", "CA1028:Enum Storage should be Int32")]
    [SuppressMessage("Naming", "CA1709:Identifiers should be cased correctly")]
    public enum SwedenWindSpeed
    {
        [Description("Not chosen")]
        None = 0,
        [Description("21 m/s")]
        Speed21 = 1,
        [Description("22 m/s")]
        Speed22 = 2,
        [Description("23 m/s")]
        Speed23 = 3,
        [Description("24 m/s")]
        Speed24 = 4,
        [Description("25 m/s")]
        Speed25 = 5,
        [Description("26 m/s")]
        Speed26 = 6
    }
}
