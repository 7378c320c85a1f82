namespace Solar.Core
{
    /// <summary>
    /// A maximum power point tracker of an inverter and the string lengths it takes.
    /// </summary>
    public class MPPTracker
    {
        /// <summary>
        /// Zero when the string length is not fixed but lies between the minimum and maximum.
        /// </summary>
        public int ModuleCountPerString { get; set; }

        public int MinModuleCountPerString { get; set; }

        public int MaxModuleCountPerString { get; set; }
    }
}
