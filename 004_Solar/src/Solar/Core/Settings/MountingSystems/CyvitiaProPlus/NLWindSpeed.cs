/*
 * Wind zones for the Netherlands. Values rise with speed, so III (24.5 m/s) is 1 and I (29.5 m/s)
 * is 3.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
   /// <summary>
   /// Wind zones of the Netherlands.
   /// </summary>
    public enum NLWindSpeed {
        [Description("Not chosen")]
        None = 0,
        [Description("III (24.5 m/s)")]
        III = 1,
        [Description("II (27 m/s)")]
        II = 2,
        [Description("I (29.5 m/s)")]
        I = 3
    }
}
