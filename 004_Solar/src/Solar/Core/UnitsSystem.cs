/*
 * Metric or Imperial; Metric is zero, so it is the default.
 */
namespace Solar.Core;
public enum UnitsSystem
{
    Metric,
    Imperial
}
