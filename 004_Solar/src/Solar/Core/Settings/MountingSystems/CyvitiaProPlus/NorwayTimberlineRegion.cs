/*
 * Timberline areas for Norway. None is zero, and Area1 to Area3 equal one to three, matching their
 * Descriptions.
 */
using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    /// <summary>
    /// Norway Timberline selection object
    /// </summary>
    public enum NorwayTimberlineRegion
    {
        [Description("Not Chosen")]
        None = 0,
        [Description("Area 1")]
        Area1 = 1,
        [Description("Area 2")]
        Area2 = 2,
        [Description("Area 3")]
        Area3 = 3
    }
}
