/*
 * These tests cover the Geo.Geometry mesh tools: planes, triangles and ray casting, and
 * TriangulationBuilder with its edge swap, breaklines, outer polygon and edge-length limit. They
 * also cover spline densification and node merging in the planar graph. Most tests use Grid, whose
 * points have height x + y, so all its triangles lie in one plane and the counts depend only on
 * the plan layout.
 */
using System.Collections.Generic;
using Geo.Geometry;
using Geo.Geometry.Graph;
using Xunit;

namespace Tests.GeoGeometry
{
    public class MeshTests
    {
        /// <summary>
        /// Returns size * size points at integer x and y from 0 to size - 1 with z = x + y. Grid(3)
        /// gives the 9 corners of a 2 by 2 square of unit cells.
        /// </summary>
        private static List<Vertex> Grid(int size)
        {
            var points = new List<Vertex>();
            for (var x = 0; x < size; x++)
            {
                for (var y = 0; y < size; y++)
                {
                    points.Add(new Vertex(x, y, x + y));
                }
            }

            return points;
        }

        [Fact]
        public void PlaneDistanceIsTrueLengthForAnyNormal()
        {
            // The plane passes through (0,0,5) with a normal of length 2. The origin's distance
            // must be 5, not 2 * 5 = 10, so the distance is divided by the normal's length.
            var plane = new Plane(new Vertex(0, 0, 5), new Vertex(0, 0, 2));
            Assert.Equal(5, plane.GetDistanceTo(new Vertex(0, 0, 0)), 9);
        }

        [Fact]
        public void PlanesWithLongNormalsMeetInALineOnBoth()
        {
            var level = new Plane(new Vertex(0, 0, 2), new Vertex(0, 0, 3));
            var wall = new Plane(new Vertex(1, 0, 0), new Vertex(2, 0, 0));
            // The level z = 2 and the wall x = 1 meet in the line x = 1, z = 2, which runs along
            // y.
            Assert.True(level.GetIntersectionWithPlane(wall, out var point, out var direction));
            Assert.Equal(0, level.GetDistanceTo(point), 9);
            Assert.Equal(0, wall.GetDistanceTo(point), 9);
            Assert.Equal(0, direction.X, 9);
            Assert.Equal(0, direction.Z, 9);
            Assert.NotEqual(0, direction.Y);

            var ceiling = new Plane(new Vertex(0, 0, 5), new Vertex(0, 0, 1));
            // Parallel planes give false and a null point.
            Assert.False(level.GetIntersectionWithPlane(ceiling, out point, out direction));
            Assert.Null(point);
        }

        [Fact]
        public void TriangleBoxAndRayHit()
        {
            var triangle = new Triangle(new Vertex(0, 0, 2), new Vertex(4, 0, 2), new Vertex(0, 4, 3));
            // The triangle's heights run from 2 to 3, so its box starts at z 2 with depth 1.
            Assert.Equal(2, triangle.GetBoundingBox().Min.Z);
            Assert.Equal(1, triangle.GetBoundingBox().Depth);

            var tracer = new Raytracer(new List<Triangle> { triangle });
            // The triangle's plane is z = 2 + y / 4, so the downward ray at (1,1) hits it at z
            // 2.25. The point (5,5) lies outside the triangle, so that ray misses and gives null.
            var hit = tracer.IntersectPoint(new Vertex(1, 1, 10), new Vertex(0, 0, -1));
            Assert.True(hit.Equals(new Vertex(1, 1, 2.25), 6));
            Assert.Null(tracer.IntersectPoint(new Vertex(5, 5, 10), new Vertex(0, 0, -1)));
        }

        [Fact]
        public void TriangulatesGridAndSwapsAnInnerEdge()
        {
            var builder = new TriangulationBuilder();
            builder.Build(Grid(3));
            // Four unit cells of two triangles each make 8.
            Assert.Equal(8, builder.Triangles.Count);

            // The diagonal of one cell is an inner edge; after the swap the other diagonal is.
            var cellDiagonal = FindDiagonal(builder.Triangles);
            Assert.True(builder.SwapEdge(cellDiagonal.StartPoint, cellDiagonal.EndPoint));
            // (0,0)-(2,2) spans two cells and is not an edge of the mesh, so there is nothing to
            // swap.
            Assert.False(builder.SwapEdge(new Vertex(0, 0), new Vertex(2, 2)));
            // A swap replaces two triangles with two others, so the count stays 8.
            Assert.Equal(8, builder.Triangles.Count);
        }

        private static Line FindDiagonal(List<Triangle> triangles)
        {
            foreach (var tr in triangles)
            {
                foreach (var edge in new[] { new Line(tr.P1, tr.P2), new Line(tr.P2, tr.P3), new Line(tr.P3, tr.P1) })
                {
                    // In plan, cell sides are 1 long and cell diagonals about 1.414, so a length
                    // over 1.1 picks out a diagonal.
                    if (edge.Vector.To2D().Length > 1.1)
                    {
                        return edge;
                    }
                }
            }

            return null;
        }

        [Fact]
        public void DuplicateAndCollinearPointsMakeNoExtraTriangles()
        {
            var points = Grid(3);
            // The builder treats this point, which lies 0.0014 from the corner (2,2), as a
            // duplicate of it even though its height differs.
            points.Add(new Vertex(2.001, 2.001, 0));
            var builder = new TriangulationBuilder();
            builder.Build(points);
            Assert.Equal(8, builder.Triangles.Count);

            // Points in one row enclose nothing.
            builder.Build(new List<Vertex> { new Vertex(3, 5), new Vertex(0, 5), new Vertex(1, 5), new Vertex(2, 5) });
            Assert.Empty(builder.Triangles);
        }

        [Fact]
        public void BreakLineOuterPolygonAndMaxEdgeLengthLimitTheMesh()
        {
            // Cell diagonals of about 1.414 pass the 1.5 limit, while the 2.83 diagonal of the
            // whole square would not.
            var builder = new TriangulationBuilder { UseMaxEdgeLength = true, MaxEdgeLength = 1.5 };
            builder.AddBreakline(new Line(new Vertex(0, 0), new Vertex(2, 2)));
            builder.AddOuterPolygon(new Polygon(new List<Vertex>
            {
                new Vertex(0, 0), new Vertex(2, 0), new Vertex(2, 2), new Vertex(0, 0)
            }));
            // The outer polygon is the triangle below the breakline y = x, so triangles are kept
            // only on that side.
            builder.Build(Grid(3));

            // Only the half below the diagonal stays, and no edge is longer than 1.5.
            Assert.NotEmpty(builder.Triangles);
            Assert.All(builder.Triangles, tr => Assert.True(tr.Center.Y <= tr.Center.X));
            Assert.All(builder.Triangles, tr => Assert.True(new Line(tr.P1, tr.P2).Length <= 1.5));

            builder.MaxEdgeLength = 0;
            // A limit of zero is rejected with ArgumentException when Build runs, not when the
            // property is set.
            Assert.Throws<System.ArgumentException>(() => builder.Build(Grid(3)));
        }

        [Fact]
        public void InterpolateDensifiesThroughTheControlPoints()
        {
            var source = new List<Vertex> { new Vertex(0, 0), new Vertex(10, 0), new Vertex(10, 10) };
            // The path runs 10 units along x and then 10 up y, densified at step 1. It yields more
            // than 15 points and passes through the bend at (10,0).
            var result = Interpolate.Execute(source, 1);
            Assert.True(result.Count > 15);
            Assert.Contains(result, p => p.Equals2D(new Vertex(10, 0), 6));
            // A single point has no segment, so the result is empty.
            Assert.Empty(Interpolate.Execute(new List<Vertex> { new Vertex(0, 0) }, 1));

            // The end tangents point along the path, so a short one stays between its ends.
            var shortPath = Interpolate.Execute(new List<Vertex> { new Vertex(0, 0), new Vertex(0.5, 0) }, 0.05);
            Assert.All(shortPath, p => Assert.InRange(p.X, 0, 0.5));
        }

        [Fact]
        public void GraphMergesEndsWithinTolerance()
        {
            var graph = new PlanarGraph();
            // With tolerance 0.1, the start (1.05,0) merges into the node at (1,0). The
            // zero-length line and the 0.05-long line each collapse to one node and add no line.
            // That leaves five nodes: (0,0), (1,0), (1,1), (3,3) and (5,5).
            graph.AddLines(new List<Line>
            {
                new Line(new Vertex(0, 0), new Vertex(1, 0)),
                new Line(new Vertex(1.05, 0), new Vertex(1, 1)),
                new Line(new Vertex(3, 3), new Vertex(3, 3)),
                new Line(new Vertex(5, 5), new Vertex(5.05, 5))
            }, 0.1);
            Assert.Equal(5, graph.Nodes.Count);
            Assert.Equal(2, graph.FindNode(new Vertex(1, 0)).Lines.Count);
            Assert.Empty(graph.FindNode(new Vertex(3, 3)).Lines);
            Assert.Empty(graph.FindNode(new Vertex(5, 5)).Lines);
        }
    }
}
