namespace Solar.Core
{
    /// <summary>
    /// Joins strings in parallel.
    /// </summary>
    public class YConnector : Device
    {
        /// <summary>
        /// The strings it joins.
        /// </summary>
        public int NumberOfInputs { get; set; }
    }
}
