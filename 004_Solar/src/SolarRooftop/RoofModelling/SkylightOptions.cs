/*
 * Holds four numeric skylight dimensions, filled either property by property or all at once
 * through the four-argument constructor, and marked serializable.
 */
using System;

namespace SolarRooftop.RoofModelling
{
    [Serializable]
    public class SkylightOptions
    {
        /// <summary>
        /// Leaves all four dimensions at zero until they are set through the properties.
        /// </summary>
        public SkylightOptions()
        {
            
        }
        public SkylightOptions(double topHeight, double edgeHeight, double radius, double secondRadius)
        {
            TopHeight = topHeight;
            EdgeHeight = edgeHeight;
            Radius = radius;
            SecondRadius = secondRadius;
        }
        public double TopHeight { get; set; }
        public double EdgeHeight { get; set; }
        public double Radius { get; set; }
        public double SecondRadius { get; set; }
    }
}
