/*
 * These are unit tests for the Geo.Geometry bounding box, its spatial query, and the polygon area,
 * inside and validity checks. Each test builds small shapes whose numbers can be checked by hand.
 */
using System.Collections.Generic;
using System.Linq;
using Geo.Geometry;
using Geo.Geometry.Spatial;
using Xunit;

namespace Tests.GeoGeometry
{
    public class BoxAndPolygonTests
    {
        [Fact]
        public void BoxOperationsKeepDepth()
        {
            // The six-argument form is min x, y, z then max x, y, z, so this box is 2 by 2 with
            // depth 5 - 1 = 4. The four-argument boxes below have no z.
            var box = new BoundingBox(0, 0, 1, 2, 2, 5);
            Assert.Equal(4, box.Clone().Depth);
            Assert.Equal(4, box.Grow(1).Depth);
            Assert.Equal(6, BoundingBox.Join(box, new BoundingBox(1, 1, 6, 3, 3, 7)).Depth);
            // The box (2,2)-(3,3) only touches the corner (2,2), and touching counts as
            // intersecting. A box starting at x 2.1 lies just past the edge and does not
            // intersect.
            Assert.True(box.Intersects(new BoundingBox(2, 2, 3, 3)));
            Assert.False(box.Intersects(new BoundingBox(2.1, 0, 3, 1)));

            // A quarter of a right angle about the centre reaches out to the rotated corners.
            box.RotateXYBy(45, new Vertex(1, 1));
            // Rotating by 45 degrees puts a corner sqrt(2) from the centre (1,1) along each axis,
            // so the bounds widen from 1 ± 1 to 1 ± sqrt(2).
            Assert.Equal(1 - System.Math.Sqrt(2), box.Min.X, 9);
            Assert.Equal(1 + System.Math.Sqrt(2), box.Max.Y, 9);
        }

        [Fact]
        public void QueryFindsItemsWhoseBoxesOverlap()
        {
            // A 10 x 10 grid of unit boxes is enough for the tree to split.
            var boxes = new List<BoundingBox>();
            var names = new List<string>();
            for (var x = 0; x < 10; x++)
            {
                for (var y = 0; y < 10; y++)
                {
                    boxes.Add(new BoundingBox(x * 20, y * 20, x * 20 + 1, y * 20 + 1));
                    names.Add(x + "," + y);
                }
            }

            var query = new BoundingBoxQuery<string>(boxes, names);
            // Box (x, y) covers 20x to 20x + 1. The query, x 19.5 to 40.5 and y 19.5 to 20.5,
            // therefore overlaps only the boxes at x 20 and 40 in row y 20. Sorting fixes the
            // order of the results.
            var found = query.Search(new BoundingBox(19.5, 19.5, 40.5, 20.5)).OrderBy(n => n).ToList();
            Assert.Equal(new[] { "1,1", "2,1" }, found);
            // A query built from no boxes finds nothing.
            Assert.Empty(new BoundingBoxQuery<string>(new BoundingBox[0], new string[0]).Search(boxes[0]));
        }

        [Fact]
        public void PolygonInsideTestsAndSignedArea()
        {
            var square = new Polygon(new List<Vertex>
            {
                new Vertex(0, 0), new Vertex(1, 0), new Vertex(1, 1), new Vertex(0, 1), new Vertex(0, 0)
            });
            Assert.Equal(1, square.Area);
            Assert.True(square.IsPointInside(new Vertex(0.5, 0.5)));
            // A point on the edge x = 1 counts as inside.
            Assert.True(square.IsPointInside(new Vertex(1, 0.5)));
            Assert.False(square.IsPointInside(new Vertex(1.5, 0.5)));

            // Reversing the ring in place makes it clockwise, and because Area is signed it flips
            // to -1.
            square.Points.Reverse();
            Assert.Equal(-1, square.Area);
        }

        [Fact]
        public void SelfCrossingPolygonIsInvalid()
        {
            var bowTie = new Polygon(new List<Vertex>
            {
                new Vertex(0, 0), new Vertex(2, 2), new Vertex(2, 0), new Vertex(0, 2), new Vertex(0, 0)
            });
            // The edges (0,0)-(2,2) and (2,0)-(0,2) cross at (1,1). Such a polygon is refused as a
            // hide polygon with an exception.
            Assert.False(bowTie.IsValid);
            Assert.Throws<System.Exception>(() => new TriangulationBuilder().AddHidePolygon(bowTie));
        }
    }
}
