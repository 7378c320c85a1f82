/*
 * Implementers expose a UnitsSettings instance through one read-only property.
 */
using Solar.Core.Classes;

namespace Solar.Core;

public interface IUnitsSupport
{
    UnitsSettings UnitsSettings { get; }

}
