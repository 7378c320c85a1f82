using Geo.Geometry;
using Solar.Core;

namespace SolarLayout.Builder
{
    /// <summary>
    /// A rack instance a layout is about to place: its rack, where its centre lies in the frame
    /// of the boundary's compass, and where the surface puts it in the drawing.
    /// </summary>
    public class RackInstanceInfo
    {
        public Rack Rack { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public Vertex Position { get; set; }

        /// <summary>
        /// Degrees the ground rises across the rack (X) and along it (Y).
        /// </summary>
        public Vertex Rotation { get; set; }
    }
}
