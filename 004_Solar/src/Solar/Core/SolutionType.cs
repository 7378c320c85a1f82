namespace Solar.Core;

public enum SolutionType
{
    /// <summary>
    /// Undefined is 0, so a default value is never taken as West or East.
    /// </summary>
    Undefined,
    West,
    East,
    /// <summary>
    /// What a set of modules of more than one solution, or of none, has.
    /// </summary>
    Empty,
}
