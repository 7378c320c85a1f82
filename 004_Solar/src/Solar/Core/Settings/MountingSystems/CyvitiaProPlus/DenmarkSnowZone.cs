/*
 * A single snow zone option with value one; zero has no member.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus {
    
    public enum DenmarkSnowZone {
        [Description("All Areas")]
        AllAreas = 1
    }
}
