/*
 * None is zero, followed by the PerPoint, PerField and PerLength build choices.
 */
namespace Solar.Core;

public enum CableTrayBuildOption
{
    None,
    PerPoint,
    PerField,
    PerLength
}
