/*
 * Builds an undirected graph from line segments by snapping each endpoint to an existing node
 * within a distance tolerance, or adding a new node when none is near. AddLine stores every edge
 * twice, once on each end node and starting at that node's vertex. Lookups scan nodes in insertion
 * order, so the first node added near a point claims later endpoints within tolerance of it.
 */
using System;
using System.Collections.Generic;
using Geo.Geometry;

namespace Geo.Geometry.Graph
{
    public class Node
    {
        public Vertex Vertex;
        public List<Line> Lines = new List<Line>();
        public Node(Vertex vert)
        {
            if (vert == null)
                throw new System.NullReferenceException("vert");
            this.Vertex = vert;
        }
    }
    public class PlanarGraph
    {
        public List<Node> Nodes = new List<Node>();
        
        public List<Vertex> GetVertexes()
        {
            var vertexes = new List<Vertex>();
            for (var i = 0; i < this.Nodes.Count; i++)
            {
                var node = this.Nodes[i];
                vertexes.Add(node.Vertex);
            }
            return vertexes;
        }

        /// <summary>
        /// Returns the earliest-added node whose vertex lies within tolerance, or null; with nodes
        /// at (0,0) and (1,0), a query at (0.6,0) with tolerance 1 matches both and returns (0,0).
        /// </summary>
        public Node FindNode(Vertex vert, double tolerance = 0d)
        {
            var nodes = new List<Node>();
            for (var i = 0; i < this.Nodes.Count; i++)
            {
                var node = this.Nodes[i];
                var dist = node.Vertex.GetDistance(vert);
                if (dist <= tolerance)
                    nodes.Add(node);
            }

            if (nodes.Count > 0) 
                return nodes[0];
            else 
                return null;
        }

        public void AddLine(Line line, double tolerance = 0d)
        {
            var node1 = GetNodeOrNew(line.StartPoint, tolerance);
            var node2 = GetNodeOrNew(line.EndPoint, tolerance);
            // Endpoints get nodes even for a line whose ends merge into one node, but no edge is
            // added for it.
            if(node1 != node2)
            {
                // Edges are rebuilt from the node vertices, so a snapped endpoint takes the
                // existing node's position rather than the line's own.
                node1.Lines.Add(new Line(node1.Vertex, node2.Vertex));
                node2.Lines.Add(new Line(node2.Vertex, node1.Vertex));
            }            
        }

        public void AddLines(List<Line> lines, double tolerance = 0d)
        {
            foreach(var line in lines)
            {
                this.AddLine(line, tolerance);
            }
        }

        private Node GetNodeOrNew(Vertex vert, double tolerance)
        {
            var node = FindNode(vert, tolerance);
            if (node == null)
            {
                node = new Node(vert);
                Nodes.Add(node);
            }
            return node;
        }
    }
}
