using System.ComponentModel;

namespace Solar.Core.Settings.MountingSystems.CyvitiaProPlus {
	/// <summary>
	/// Considering that there are fluctuations in the Belgian table (Commentaar bij NBN EN 1991-1-3 and EN 1991-1-3 at paragraph 4.2  Special exceptions for height values a "- (22 to 30)" cm were recorded depending on municipalities)
	/// For our program, we will simplify that table and consider only "all areas" until this simplification will need to evolve.
	/// </summary>
	public enum BelgiumSnowZone {
        /// <summary>
        /// Only one member, starting at 1, so the default zero value is not a named member.
        /// </summary>
        [Description("All areas")]
        AllAreas = 1,
	}
}
