/*
 * A single option, with value one, whose Description shows 21 m/s; zero has no member.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum FinlandWindSpeed {
        [Description("21 m/s")]
        AllAreas = 1
    }
}
