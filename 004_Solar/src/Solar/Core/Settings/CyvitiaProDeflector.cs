namespace Solar.Core.Settings
{
    /// <summary>
    /// Option for deflector
    /// </summary>
    public enum CyvitiaProDeflector
    {
        /// <summary>
        /// None is zero and is the default when no deflector is chosen.
        /// </summary>
        None = 0,
        Only_backplates,
        Open_system,
        Closed_system
    }
}
