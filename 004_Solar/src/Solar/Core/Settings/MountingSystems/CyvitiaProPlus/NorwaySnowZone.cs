/*
 * Snow load choices for Norway from 1.5 to 8.0 kN/m² in 0.5 steps, with None as zero. Each value
 * is (load − 1.5) / 0.5 + 1; for example, 3.0 kN/m² gives 4, which matches Snow3_0.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum NorwaySnowZone
    {
        [Description("Not chosen")]
        None = 0,
        [Description("1.5 kN/m²")]
        Snow1_5 = 1,
        [Description("2.0 kN/m²")]
        Snow2_0 = 2,
        [Description("2.5 kN/m²")]
        Snow2_5 = 3,
        [Description("3.0 kN/m²")]
        Snow3_0 = 4,
        [Description("3.5 kN/m²")]
        Snow3_5 = 5,
        [Description("4.0 kN/m²")]
        Snow4_0 = 6,
        [Description("4.5 kN/m²")]
        Snow4_5 = 7,
        [Description("5.0 kN/m²")]
        Snow5_0 = 8,
        [Description("5.5 kN/m²")]
        Snow5_5 = 9,
        [Description("6.0 kN/m²")]
        Snow6_0 = 10,
        [Description("6.5 kN/m²")]
        Snow6_5 = 11,
        [Description("7.0 kN/m²")]
        Snow7_0 = 12,
        [Description("7.5 kN/m²")]
        Snow7_5 = 13,
        [Description("8.0 kN/m²")]
        Snow8_0 = 14
    }
}
