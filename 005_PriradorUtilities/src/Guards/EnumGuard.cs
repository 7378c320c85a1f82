using System;
using System.ComponentModel;

namespace Prirador.Utilities.Guards;

/// <summary>
/// A guard to ensure enum values are valid / defined.
/// </summary>
public static class EnumGuard
{
    /// <summary>
    /// Check if the provided value is defined for the generic Enum type.
    /// Returns the provided value, so it can be used in one-line expression.
    /// </summary>
    /// <typeparam name="T">The type of the enum you want to check.</typeparam>
    /// <param name="enumValue">The value you want to check</param>
    /// <returns>The enum value.</returns>
    /// <exception cref="InvalidEnumArgumentException">Thrown when the enum value is not defined.</exception>
    public static T EnumIsDefined<T>(T enumValue)
        where T : struct, Enum
        => EnumIsDefined(enumValue, "");

    /// <summary>
    /// Check if the provided value is defined for the generic Enum type.
    /// Returns the provided value, so it can be used in one-line expression.
    /// </summary>
    /// <typeparam name="T">The type of the enum you want to check.</typeparam>
    /// <param name="enumValue">The value you want to check</param>
    /// <param name="paramName">The name of the parameter you want to check.</param>
    /// <returns>The enum value.</returns>
    /// <exception cref="InvalidEnumArgumentException">Thrown when the enum value is not defined.</exception>
    public static T EnumIsDefined<T>(T enumValue, string paramName) where T : struct, Enum
    {
        var type = typeof(T);

        // Flags enums with a combined value such as A | B fail here unless that combination is
        // itself a named member.
        if (!Enum.IsDefined(typeof(T), enumValue))
        {
            // The parameter name is folded into the message text, and an empty name leaves the
            // label with nothing after it.
            throw new InvalidEnumArgumentException(
                "The provided value was not defined on the '" + type.FullName + "' enum.\r\n" + "Parameter name: " +
                paramName);
        }

        // Returns the same value so the check can wrap an argument inline.
        return enumValue;
    }
}
