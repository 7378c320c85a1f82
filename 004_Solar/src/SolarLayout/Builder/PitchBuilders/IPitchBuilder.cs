using System.Collections.Generic;
using Solar.Core;

namespace SolarLayout.Builder.PitchBuilders
{
    /// <summary>
    /// Tilt angle parameters for elevated structures
    /// </summary>
    internal interface IPitchBuilder
    {
        /// <summary>
        /// Returns the tilt for a row; returnOriginalPitch asks for the unadjusted pitch.
        /// </summary>
        double GetPitch(List<RackInstanceInfo> row, double azimuth, bool returnOriginalPitch = false);
    }
}
