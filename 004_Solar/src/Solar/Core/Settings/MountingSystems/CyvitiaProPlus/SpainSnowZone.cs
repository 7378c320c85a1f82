/*
 * Snow zone choices for Spain. None is zero, and each member's value equals its zone number, from
 * Zona1 at 1 to Zona7 at 7, so a cast to int gives the zone.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum SpainSnowZone
    {
        [Description("Not chosen")]
        None = 0,
        [Description("Zona 1")]
        Zona1 = 1,
        [Description("Zona 2")]
        Zona2 = 2,
        [Description("Zona 3")]
        Zona3 = 3,
        [Description("Zona 4")]
        Zona4 = 4,
        [Description("Zona 5")]
        Zona5 = 5,
        [Description("Zona 6")]
        Zona6 = 6,
        [Description("Zona 7")]
        Zona7 = 7
    }
}
