/*
 * Wind zone choices for Germany. None is zero, and WZ1 to WZ4 equal one to four, with Descriptions
 * rising in 2.5 m/s steps from 22.5 m/s.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    [SuppressMessage("Design", "CA1028:Enum Storage should be Int32")]
    [SuppressMessage("Naming", "CA1709:Identifiers should be cased correctly")]
    public enum GermanyWindSpeed
    {
        [Description("Not chosen")]
        None = 0,
        [Description("22.5 m/s")]
        WZ1 = 1,
        [Description("25 m/s")]
        WZ2 = 2,
        [Description("27.5 m/s")]
        WZ3 = 3,
        [Description("30 m/s")]
        WZ4 = 4
    }
}
