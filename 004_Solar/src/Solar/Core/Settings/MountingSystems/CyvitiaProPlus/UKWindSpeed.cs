/*
 * Wind speed choices for the UK from 21.5 to 31 m/s in 0.5 m/s steps, with None as zero. A
 * member's value is twice its speed minus 42; for example, 25 m/s gives 2×25−42 = 8, which matches
 * Speed25, and 31 m/s gives 20.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    /// <summary>
    /// These suppressions silence analyzer rules on enum storage and identifier casing; they do not
    /// affect the enum's values.
    /// </summary>
    [SuppressMessage("Design", "CA1028:Enum Storage should be Int32")]
    [SuppressMessage("Naming", "CA1709:Identifiers should be cased correctly")]
    public enum UKWindSpeed
    {
        [Description("Not chosen")]
        None = 0,
        [Description("21.5 m/s")]
        Speed21_5 = 1,
        [Description("22 m/s")]
        Speed22 = 2,
        [Description("22.5 m/s")]
        Speed22_5 = 3,
        [Description("23 m/s")]
        Speed23 = 4,
        [Description("23.5 m/s")]
        Speed23_5 = 5,
        [Description("24 m/s")]
        Speed24 = 6,
        [Description("24.5 m/s")]
        Speed24_5 = 7,
        [Description("25 m/s")]
        Speed25 = 8,
        [Description("25.5 m/s")]
        Speed25_5 = 9,
        [Description("26 m/s")]
        Speed26 = 10,
        [Description("26.5 m/s")]
        Speed26_5 = 11,
        [Description("27 m/s")]
        Speed27 = 12,
        [Description("27.5 m/s")]
        Speed27_5 = 13,
        [Description("28 m/s")]
        Speed28 = 14,
        [Description("28.5 m/s")]
        Speed28_5 = 15,
        [Description("29 m/s")]
        Speed29 = 16,
        [Description("29.5 m/s")]
        Speed29_5 = 17,
        [Description("30 m/s")]
        Speed30 = 18,
        [Description("30.5 m/s")]
        Speed30_5 = 19,
        [Description("31 m/s")]
        Speed31 = 20
    }
}
