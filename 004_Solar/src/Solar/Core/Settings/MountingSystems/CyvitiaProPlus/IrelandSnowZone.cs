/*
 * Snow load choices for Ireland. None is zero, and the loads 0.4 to 0.7 kN/m² take the values one
 * to four.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum IrelandSnowZone
    {
        [Description("Not chosen")]
        None = 0,
        [Description("0.4 kN/m²")]
        Zone0_4 = 1,
        [Description("0.5 kN/m²")]
        Zone0_5 = 2,
        [Description("0.6 kN/m²")]
        Zone0_6 = 3,
        [Description("0.7 kN/m²")]
        Zone0_7 = 4,
    }
}
