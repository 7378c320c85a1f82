namespace SolarRadiance {

    /// <summary>
    /// This enum defines the type of hatch fill to be used for shapes with different putty categories.
    /// The standard will be 100% solid color fill
    /// </summary>
    public enum HatchSetting {
        /// <summary>
        /// Values are fixed explicitly; Solid is zero and is the default.
        /// </summary>
        Solid = 0,
        Degree45 = 1
    }
}
