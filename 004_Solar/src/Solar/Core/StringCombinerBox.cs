namespace Solar.Core
{
    public class StringCombinerBox : Device
    {
        /// <summary>
        /// The strings it takes.
        /// </summary>
        public int NumberOfInputs { get; set; }

        /// <summary>
        /// kW.
        /// </summary>
        public double DCPower { get; set; }
    }
}
