/*
 * Wind zones for Spain. None is zero, and A, B and C equal one to three, with speeds of 26, 27 and
 * 29 m/s, so the steps are uneven.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    [SuppressMessage("Naming", "CA1724:Type names should not match namespaces")]
    [SuppressMessage("Design", "CA1028:Enum Storage should be Int32")]
    public enum SpainWindSpeed
    {
        [Description("Not chosen")]
        None = 0,
        [Description("A (26 m/s)")]
        A = 1,
        [Description("B (27 m/s)")]
        B = 2,
        [Description("C (29 m/s)")]
        C = 3
    }
}
