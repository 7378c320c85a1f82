/*
 * These tests cover the Solar.Standalone geometry: grid triangulation with missing points, and
 * cutting a footprint into rectangles that span a band in y. They also cover 3D snapping of line
 * strings into connectors, nearest points between two segments, and node merging in VSPlanarGraph.
 * The constructor sets the unit converter to millimetres, and xUnit builds a new instance for each
 * test, so every test starts in those units.
 */
using System;
using System.Linq;
using NetTopologySuite.Geometries;
using Solar.Standalone;
using Solar.Standalone.Geometry;
using Xunit;

namespace Tests.Solar
{
    public class GeometryTests
    {
        /// <summary>
        /// Units are fixed at millimetres. The change event accepts handlers and drops them, since
        /// it never fires.
        /// </summary>
        private sealed class Millimeters : ICurrentUnits
        {
            public event EventHandler CurrentUnitsChanged { add { } remove { } }

            public DrawingUnits CurrentUnitsNonStatic => DrawingUnits.Millimeters;
        }

        public GeometryTests()
        {
            VSUnitsconverter.CurrentUnits = new Millimeters();
        }

        /// <summary>
        /// Builds a 3 by 3 grid, 2 apart, with z = x + y by index, and leaves out the listed (x, y)
        /// indices. For example, Grid((2, 2)) drops the corner (4,4).
        /// </summary>
        private static Coordinate[] Grid(params (int X, int Y)[] missing)
        {
            return (from y in Enumerable.Range(0, 3)
                    from x in Enumerable.Range(0, 3)
                    where !missing.Contains((x, y))
                    select new CoordinateZ(x * 2, y * 2, x + y)).ToArray<Coordinate>();
        }

        [Fact]
        public void GridBecomesTriangles()
        {
            // The points are given in reverse order. Four 2 by 2 cells still make 8 triangles with
            // a total area of 16.
            var triangles = new TriangulateGrid(Grid().Reverse().ToArray()).GetTriangles();
            Assert.Equal(8, triangles.Count);
            Assert.Equal(16, triangles.Sum(t => t.Area()));
        }

        [Fact]
        public void GridWithMissingCornerOrRow()
        {
            var triangles = new TriangulateGrid(Grid((2, 2))).GetTriangles();
            // Without the corner (4,4), that cell keeps one triangle, giving 7 triangles and an
            // area of 14.
            Assert.Equal(7, triangles.Count);
            Assert.Equal(14, triangles.Sum(t => t.Area()));
            Assert.DoesNotContain(triangles, t => new[] { t.P0, t.P1, t.P2 }.Any(p => p.X == 4 && p.Y == 4));
            // Without the middle row, rows y 0 and 4 form two 2 by 4 cells of two triangles each.
            Assert.Equal(4, new TriangulateGrid(Grid((0, 1), (1, 1), (2, 1))).GetTriangles().Count);
        }

        [Fact]
        public void FootprintIsCutIntoFullHeightRectangles()
        {
            var footprint = new Polygon(new LinearRing(new[]
            {
                new Coordinate(0, 0), new Coordinate(20, 0), new Coordinate(20, 12), new Coordinate(12, 12),
                new Coordinate(12, 6), new Coordinate(8, 6), new Coordinate(8, 12), new Coordinate(0, 12), new Coordinate(0, 0)
            }));
            // The notch between x 8 and 12 reaches down to y 6, so no rectangle spanning y 0 to 10
            // crosses it. Only the two sides, x 0 to 8 and 12 to 20, remain.
            var rectangles = new Rectangulator().GetRectangles(footprint, 0, 10);
            Assert.Equal(new[] { new Envelope(0, 8, 0, 10), new Envelope(12, 20, 0, 10) }, rectangles.Select(r => r.EnvelopeInternal));

            // A tab below the band leaves full cuts at 0, 5, 7 and 9: the strip between 5 and 7 is
            // covered too.
            var tabbed = new Polygon(new LinearRing(new[]
            {
                new Coordinate(0, 0), new Coordinate(5, 0), new Coordinate(5, -3), new Coordinate(7, -3),
                new Coordinate(7, 0), new Coordinate(9, 0), new Coordinate(9, 10), new Coordinate(0, 10), new Coordinate(0, 0)
            }));
            // The rectangle covers 9 by 10 = 90, so the tab below the band adds nothing and leaves
            // no gap.
            Assert.Equal(90, new Rectangulator().GetRectangles(tabbed, 0, 10).Sum(r => r.Area));
        }

        [Fact]
        public void ConnectorsJoinLinesAtTheirOwnHeights()
        {
            var low = new LineString(new Coordinate[] { new CoordinateZ(0, 0, 0), new CoordinateZ(10000, 0, 1000) });
            var near = new LineString(new Coordinate[] { new CoordinateZ(5000, 200, 1500), new CoordinateZ(5000, 5000, 1500) });
            var crossing = new LineString(new Coordinate[] { new CoordinateZ(2000, -100, 900), new CoordinateZ(2000, 100, 900) });
            // Heights on low follow z = x / 10, so the connectors start on it at (5000,0,500) and
            // (2000,0,200). Their other ends keep their own heights. Near and crossing lie about
            // 3000 apart and are not joined.
            var connectors = new LineString3DSnapper().Snap(new[] { low, near, crossing });
            Assert.Equal(2, connectors.Count);
            Assert.Contains(connectors, c => c.GetCoordinateN(0).Equals3D(new CoordinateZ(5000, 0, 500)) && c.GetCoordinateN(1).Equals3D(new CoordinateZ(5000, 200, 1500)));
            Assert.Contains(connectors, c => c.GetCoordinateN(0).Equals3D(new CoordinateZ(2000, 0, 200)) && c.GetCoordinateN(1).Equals3D(new CoordinateZ(2000, 0, 900)));

            // A line that comes within the snap tolerance early but nearest at its end is joined
            // at its end.
            var level = new LineString(new Coordinate[] { new CoordinateZ(0, 0, 0), new CoordinateZ(10000, 0, 0) });
            var closing = new LineString(new Coordinate[] { new CoordinateZ(0, 400, 0), new CoordinateZ(5000, 100, 0), new CoordinateZ(10000, 5, 0) });
            var joint = Assert.Single(new LineString3DSnapper().Snap(new[] { level, closing }));
            // Closing ends at (10000,5), 5 above level, so the joint is 5 long.
            Assert.Equal(5, joint.Length, 6);

            var nearest = NearestPointComputer.GetNearestPointsOnLineSegments(
                new LineSegment(new CoordinateZ(0, 0, 0), new CoordinateZ(10, 0, 0)),
                new LineSegment(new CoordinateZ(5, -5, 3), new CoordinateZ(5, 5, 3)));
            // The segments cross in plan at (5,0) but lie 3 apart in z, so the nearest points are
            // one above the other.
            Assert.True(nearest.ClosestOnLs0.Equals3D(new CoordinateZ(5, 0, 0)));
            Assert.True(nearest.ClosestOnLs1.Equals3D(new CoordinateZ(5, 0, 3)));
        }

        [Fact]
        public void GraphMergesNodesWithinTolerance()
        {
            var graph = new VSPlanarGraph();
            // With tolerance 0.5, the start (10.3,0,0) merges with (10,0,0). The point (0,0,0.6)
            // is 0.6 from the origin and stays a separate node, which makes four nodes.
            graph.AddLine(new LineSegment(new CoordinateZ(0, 0, 0), new CoordinateZ(10, 0, 0)), 0.5);
            graph.AddLine(new LineSegment(new CoordinateZ(10.3, 0, 0), new CoordinateZ(10, 10, 0)), 0.5);
            graph.AddLine(new LineSegment(new CoordinateZ(0, 0, 0.6), new CoordinateZ(0, 0, 0)), 0.5);
            Assert.Equal(4, graph.GetNodeCoordinates().Count);
            Assert.True(graph.TryFindNode(new CoordinateZ(10.3, 0, 0), 0.5, out var corner));
            // The merged corner links to (0,0) and (10,10), so the destinations' y values are 0
            // and 10.
            Assert.Equal(new[] { 0d, 10d }, corner.Connections.Select(c => c.Destination.Coordinate.Y).OrderBy(y => y));
            // With zero tolerance the lookup at 10.3 fails, so the merged node was not placed at
            // the second line's start.
            Assert.False(graph.TryFindNode(new CoordinateZ(10.3, 0, 0), 0, out _));
        }
    }
}
