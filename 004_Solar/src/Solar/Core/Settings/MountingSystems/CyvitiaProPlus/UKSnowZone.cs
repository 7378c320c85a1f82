using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus {
	/*
	 * The UK classification definitions
	 * Snow development:
	 * Enter a value in kN/m²
	 * England: Zone 1-5 (0.67/0.71/0.77/0.86/0.97 kN/m²)
	 * Wales: Zone 3 or 4 (0.9 / 1.0kN/m²)
	 * Scotland: Zone 4, 5 and 6 (1.3 kN/m²)
	 */
	/// <summary>
	/// Although there isn't any "snow zone" on the UK norms, it is similar to our purpose.
	/// </summary>
	public enum UKSnowZone {
        /// <summary>
        /// None is zero; the zone number matches the value up to Zone5.
        /// </summary>
        [Description("Not chosen")]
        None = 0,
        [Description("Zone 1")]
        Zone1 = 1,
        [Description("Zone 2")]
        Zone2 = 2,
        [Description("Zone 3")]
        Zone3 = 3,
        [Description("Zone 4")]
        Zone4 = 4,
        [Description("Zone 5")]
        Zone5 = 5,
        //Scotland : Zone 4. As it has high snow load, we suggest deleting zone 4 in England and considering zone 5 to zone 4.
        //Scotland : Zone 5. 
        //Scotland : Zone 5. For an analogy with the other Countries, we could also put Zone 6 
        [Description("Zone 6,5")]
        Zone6_5 = 6
    }
}
