namespace Solar.Core.Settings
{
    #region enum: LoadCase
    /// <summary>
    /// Enumeration of system load cases (including EN1990 2002 wind and snow factors)
    /// It is used for PV module clamp sizes check.
    /// </summary>
    public enum LoadCase
    {
        /// <summary>
        /// Values start at 1, so zero is not a valid load case.
        /// </summary>
        LC1 = 1, //reveal variant 1
        LC2 = 2, //reveal variant 2
        LC3 = 3  //reveal variant 3
    }
    #endregion
}
