/*
 * Wind zones for Portugal: None is zero, A (27 m/s) is 1 and B (30 m/s) is 2.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum PortugalWindSpeed {
        [Description("Not chosen")]
        None = 0,
        [Description("A (27 m/s)")]
        A = 1,
        [Description("B (30 m/s)")]
        B = 2
    }
}
