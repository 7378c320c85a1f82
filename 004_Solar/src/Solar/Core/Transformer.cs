/*
 * A Device with one more value, its AC power.
 */
namespace Solar.Core
{
    public class Transformer : Device
    {
        /// <summary>
        /// kVA.
        /// </summary>
        public double ACPower { get; set; }
    }
}
