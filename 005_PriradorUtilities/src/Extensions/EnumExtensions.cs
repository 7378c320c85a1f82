/*
 * Returns the text of the DescriptionAttribute on an enum value's field, or the value's ToString()
 * result when no such attribute exists.
 */
using System;
using System.ComponentModel;

namespace Prirador.Utilities.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            var descriptionAttributes = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

            // Undefined numeric values and combined flags match no field, so the lookup yields
            // null and they fall back to ToString().
            if (descriptionAttributes is null || descriptionAttributes.Length == 0)
            {
                return value.ToString();
            }

            return descriptionAttributes[0].Description;
        }
    }
}
