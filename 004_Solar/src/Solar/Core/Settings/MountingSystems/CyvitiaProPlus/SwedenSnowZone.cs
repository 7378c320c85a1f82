/*
 * Snow load choices for Sweden. None is zero, and values run from one to eight in list order.
 * Loads rise by 0.5 up to 3.5 kN/m², then by 1.0, so values are not linear in load.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum SwedenSnowZone
    {
        [Description("Not chosen")]
        None = 0,
        [Description("1.0 kN/m²")]
        Snow1_0 = 1,
        [Description("1.5 kN/m²")]
        Snow1_5 = 2,
        [Description("2.0 kN/m²")]
        Snow2_0 = 3,
        [Description("2.5 kN/m²")]
        Snow2_5 = 4,
        [Description("3.0 kN/m²")]
        Snow3_0 = 5,
        [Description("3.5 kN/m²")]
        Snow3_5 = 6,
        [Description("4.5 kN/m²")]
        Snow4_5 = 7,
        [Description("5.5 kN/m²")]
        Snow5_5 = 8
    }
}
