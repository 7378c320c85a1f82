/*
 * Links to a VSGraphNode and carries the LineSegment leading there; both references are set in the
 * constructor and exposed through read-only properties.
 */
using NetTopologySuite.Geometries;

namespace Solar.Standalone.Geometry
{
    public class VSGraphConnection
    {
        private readonly LineSegment  line;
        private readonly VSGraphNode  destinationNode;

        public VSGraphConnection(LineSegment ls, VSGraphNode destination)
        {
            line = ls;
            destinationNode = destination;
        }

        public LineSegment Line => line;

        public VSGraphNode Destination => destinationNode;
    }
}
