using System;
using System.Linq;

namespace Solar.Core
{
    public static class AngleUtilities
    {
        /// <summary>
        /// The mean direction of angles in degrees, from 0 up to 360; 350° and 10° give 0°.
        /// </summary>
        public static double GetCircularMeanOfAngles(System.Collections.Generic.IEnumerable<double> angles)
        {
            var radians = angles.Select(a => a * Math.PI / 180).ToList();
            var mean = Math.Atan2(radians.Sum(Math.Sin), radians.Sum(Math.Cos)) * 180 / Math.PI;
            mean = Math.Round(mean, 9);
            return mean < 0 ? mean + 360 : mean;
        }

        /// <summary>
        /// How far apart two directions in degrees are, at most 180.
        /// </summary>
        public static double GetDifference(double first, double second)
        {
            var difference = Math.Abs(first - second) % 360;
            return difference > 180 ? 360 - difference : difference;
        }
    }
}
