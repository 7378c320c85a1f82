/*
 * Wind zone choices for Poland. None is zero, and the Descriptions give zone and speed, with Zero
 * and First both at 22 m/s.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus {
    public enum PolandWindSpeed {
        [Description("Not chosen")]
        None = 0,
        [Description("3 (22 m/s)")]
        Zero = 1,
        [Description("1 (22 m/s)")]
        First = 2,
        [Description("2|1 (24 m/s)")]
        Second = 3,
        [Description("2 (26 m/s)")]
        Third = 4
    }
}
