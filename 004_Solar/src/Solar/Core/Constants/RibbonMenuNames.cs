namespace Solar.Core.Constants
{
    /// <summary>
    /// Constants for the main ribbon menu
    /// </summary>
    public static class RibbonMenuNames
    {
        /// <summary>
        /// The main ribbon menu that gets loaded on SyraRel initialization.
        /// </summary>
        public const string MainRibbon = "SYRAREL";
    }
}
