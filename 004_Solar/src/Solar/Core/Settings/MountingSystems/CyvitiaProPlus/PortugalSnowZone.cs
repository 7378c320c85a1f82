/*
 * Snow zone choices for Portugal. None is zero, and Zona1 to Zona3 equal one to three.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    public enum PortugalSnowZone
    {
        [Description("Not chosen")]
        None = 0,
        [Description("Zona Z1")]
        Zona1 = 1,
        [Description("Zona Z2")]
        Zona2 = 2,
        [Description("Zona Z3")]
        Zona3 = 3
    }
}
