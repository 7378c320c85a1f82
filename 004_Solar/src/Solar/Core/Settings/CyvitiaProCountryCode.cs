/*
 * Selectable countries. Unknown is zero, so an unset value of this enum reads as Unknown, and the
 * other members count up from one in list order.
 */
using System.ComponentModel;

namespace Solar.Core.Settings
{
    public enum CyvitiaProCountryCode
    {
        [Description("Select country")]
        Unknown = 0,
        Belgium,
        Denmark,
        Finland,
        Germany,
        Ireland,
        Netherlands,
        Norway,
        Poland,
        Portugal,
        Spain,
        Sweden,
        [Description("United Kingdom")]
        UnitedKingdom
    }
}
