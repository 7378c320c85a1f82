/*
 * Language choice. Unknown is zero, so an unset value reads as Unknown.
 */
using System.ComponentModel;

namespace Solar.Core.Settings
{
    public enum CyvitiaProLanguageCode
    {
        [Description("Select language")]
        Unknown = 0,
        English
    }
}
