using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus
{
    /// <summary>
    /// For the Netherlands, we have a unique snow zone with a height value on the most populated region of the country
    /// </summary>
    public enum NLSnowZone
    {
        /// <summary>
        /// Only one member, starting at 1, so the default zero value is not a named member.
        /// </summary>
        [Description("All Areas")]
        AllAreas = 1
    }
}
