/*
 * MPPT or FixedVoltage input mode; MPPT is zero, so it is the default.
 */
namespace Solar.Core;

public enum InputOperationMode
{
    MPPT,
    FixedVoltage
}
