using System;
using System.Collections.Generic;
using System.Linq;

namespace SolarLayout.Builder.PitchBuilders
{
    /// <summary>
    /// The tilt of a row's modules: the rack's own tilt, less the ground's mean rise across the
    /// row, since the racks stand on that ground; so the modules keep the rack's tilt to the
    /// horizontal. It is never below 0. The azimuth does not change it.
    /// </summary>
    internal class PitchBuilder : IPitchBuilder
    {
        public double GetPitch(List<RackInstanceInfo> row, double azimuth, bool returnOriginalPitch = false)
        {
            if (row.Count == 0)
            {
                return 0;
            }

            var pitch = row[0].Rack.Angle;
            return returnOriginalPitch ? pitch : Math.Max(pitch - row.Average(r => r.Rotation.X), 0);
        }
    }
}
