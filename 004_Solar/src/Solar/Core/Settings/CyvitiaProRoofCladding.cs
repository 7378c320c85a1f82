namespace Solar.Core.Settings
{
    /// <summary>
    /// Option for roof cladding
    /// </summary>
    public enum CyvitiaProRoofCladding
    {
        /// <summary>
        /// None is zero and is the default when no cladding is chosen.
        /// </summary>
        None = 0,
        Membrane,
        Gravel
    }
}
