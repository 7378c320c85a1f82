using NetTopologySuite.Index.Quadtree;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solar.Standalone.Geometry
{
    /// <summary>
    /// One point of the graph; every segment that starts or ends here is stored as a connection
    /// leaving this node.
    /// </summary>
    public class VSGraphNode
    {
        private readonly Coordinate coordinate;
        private readonly List<VSGraphConnection> connections = new List<VSGraphConnection>();
        public VSGraphNode(Coordinate coordinate) 
        {
            this.coordinate = coordinate;
        }
        public Coordinate Coordinate => coordinate;
        public List<VSGraphConnection> Connections => connections;
    }

    /// <summary>
    /// Joins line segments into a graph whose nodes are shared endpoints, matched within a
    /// tolerance and indexed in a quadtree.
    /// </summary>
    public class VSPlanarGraph
    {
        private Quadtree<VSGraphNode> nodeTree = new Quadtree<VSGraphNode>();
        
        public VSPlanarGraph()
        {
        }

        /// <summary>
        /// Gets all nodes' coordinates.
        /// </summary>
        public List<Coordinate> GetNodeCoordinates()
        {
            return nodeTree.QueryAll().Select(a => a.Coordinate).ToList();
        }


        /// <summary>
        /// Tries to find matching node using tolerance-based proximity.
        /// Uses coordinate-based envelope queries for efficient spatial lookup.
        /// </summary>
        /// <param name="coordinate">The query coordinate</param>
        /// <param name="tolerance">Tolerance for matching (0 = exact match only)</param>
        /// <param name="matchingNode">The found node, or null if none within tolerance</param>
        /// <returns>True if a node was found within tolerance, false otherwise</returns>
        public bool TryFindNode(Coordinate coordinate, double tolerance, out VSGraphNode matchingNode)
        {
            // The search box reaches 1 mm or the tolerance around the point, whichever is larger.
            var searchEnv = new Envelope(coordinate);
            searchEnv.ExpandBy(Math.Max(tolerance, VSUnitsconverter.ConvertMMUnrounded(1)));

            var candidateNodes = nodeTree.Query(searchEnv);
            
            // The first candidate within the 3D tolerance wins, not the nearest one; with a
            // tolerance of 0 only an exact 3D match is found.
            matchingNode = candidateNodes.FirstOrDefault(a => NetTopoExtensionStandalone.Distance3D(a.Coordinate, coordinate) <= tolerance);

            return matchingNode != null;
        }

        /// <summary>
        /// Reuses an existing node within tolerance so that segments meeting at one point share a
        /// node.
        /// </summary>
        private VSGraphNode getOrCreateNode(Coordinate coordinate, double tolerance)
        {
            if (TryFindNode(coordinate, tolerance, out var closestNode))
            {
                return closestNode;
            }

            VSGraphNode newNode = new VSGraphNode(coordinate);
            Envelope env = new Envelope(coordinate);
            // The node is inserted with a small 0.1 mm envelope rather than a point, so the 1 mm
            // search box overlaps it.
            env.ExpandBy(VSUnitsconverter.ConvertMMUnrounded(0.1));
            nodeTree.Insert(env, newNode);
            return newNode;
        }

        /// <summary>
        /// Adds a segment as two directed connections, one each way, so the graph can be walked
        /// from either end.
        /// </summary>
        public void AddLine(LineSegment line, double tolerance = 0)
        {
            var currentNode = getOrCreateNode(line.P0, tolerance);
            var nextNode = getOrCreateNode(line.P1, tolerance);

            // A segment whose ends resolve to one node still creates or reuses it, but it gets no
            // connection, so there are no self-loops.
            if (currentNode == nextNode)
            {
                return;
            }

            currentNode.Connections.Add(new VSGraphConnection(line, nextNode));
            // The reverse connection stores a flipped segment, so each connection always starts at
            // the node that owns it.
            nextNode.Connections.Add(new VSGraphConnection(new LineSegment(line.P1, line.P0), currentNode));
        }
    }
}
