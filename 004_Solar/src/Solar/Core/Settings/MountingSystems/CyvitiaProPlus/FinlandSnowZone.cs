using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    /// <summary>
    /// Only Zone 1 is considered. All other zones of Finland require specific analysis to define coefficients.
    /// </summary>
    public enum FinlandSnowZone
    {
        /// <summary>
        /// None is zero; each member value is an index, and the load is the kN/m² figure in its
        /// Description.
        /// </summary>
        [Description("Not chosen")]
        None = 0,
        [Description("2.0 kN/m²")]
        Snow2_0 = 1,
        [Description("2.5 kN/m²")]
        Snow2_5 = 2,
        [Description("2.75 kN/m²")]
        Snow2_75 = 3,
        [Description("3.0 kN/m²")]
        Snow3_0 = 4,
        [Description("3.5 kN/m²")]
        Snow3_5 = 5
    }
}
