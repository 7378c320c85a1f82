using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    /// <summary>
    /// The correct method for determining the wind speed should be 
    ///https://app.besafenow.be/app/building/#panel-weerstand-tegen-wind-energiemodel
    ///However, for TL&TT we choose to simplify the Belgian tabel so we can lower the number of sizing results to minimize the clamp lenght at the design stage and to let the mounting height and bollast calculations independent from Wind speed inputs.
    /// </summary>
    [SuppressMessage("Design", "CA1028:Enum Storage should be Int32")]
    [SuppressMessage("Naming", "CA1709:Identifiers should be cased correctly")]
    public enum BelgiumWindSpeed {
        /// <summary>
        /// None is zero; each other member stands for the wind speed given in its Description, not
        /// the number in its value.
        /// </summary>
        [Description("Not chosen")]
        None = 0,
        [Description("23 m/s")]
        Speed23 = 1,
        [Description("24 m/s")]
        Speed24 = 2,
        [Description("25 m/s")]
        Speed25 = 3,
        [Description("26 m/s")]
        Speed26 = 4
    }
}
