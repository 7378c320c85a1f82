namespace Solar.Core;

public enum SolutionType
{
    /// <summary>
    /// Undefined is 0, so a default value is never taken as West or East.
    /// </summary>
    Undefined,
    West,
    East,
}
