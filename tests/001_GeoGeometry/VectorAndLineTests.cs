/*
 * These tests check Vertex and Line basics: the cross product, normalising, rotation in plan, and
 * the plan intersection, distance and closest point of a line.
 */
using Geo.Geometry;
using Xunit;

namespace Tests.GeoGeometry
{
    public class VectorAndLineTests
    {
        [Fact]
        public void VertexCrossProductNormalizeAndRotate()
        {
            var cross = new Vertex(1, 0, 0).CrossProduct(new Vertex(0, 1, 0));
            Assert.True(cross.Equals(new Vertex(0, 0, 1)));

            var v = new Vertex(3, 4, 0);
            v.Normalize();
            Assert.Equal(1, v.Length, 9);

            var p = new Vertex(1, 0, 5);
            // RotateXYBy takes degrees. Turning by 90 about the origin moves (1,0) to (0,1) and
            // keeps z = 5.
            p.RotateXYBy(90, new Vertex(0, 0));
            Assert.True(p.Equals(new Vertex(0, 1, 5), 6));
        }

        [Fact]
        public void LineIntersectsAndMeasuresInPlan()
        {
            var a = new Line(new Vertex(0, 0), new Vertex(10, 0));
            var b = new Line(new Vertex(5, -5), new Vertex(5, 5));
            Assert.True(a.Intersect2D(b).Equals2D(new Vertex(5, 0), 6));
            Assert.Equal(3, a.GetDistance2D(new Vertex(4, 3)), 6);
            // (13,4) lies past the end (10,0), so the distance is measured to that end: sqrt(9 +
            // 16) = 5.
            Assert.Equal(5, a.GetDistance2D(new Vertex(13, 4)), 6);
        }

        [Fact]
        public void SegmentVerticalInPlanIsMeasuredFromItsFoot()
        {
            // No extent in plan, but 10 in Z: the plan distance is the distance to its foot.
            var post = new Line(new Vertex(1, 1, 0), new Vertex(1, 1, 10));
            // The foot is (1,1), and from there to (4,5) is sqrt(9 + 16) = 5.
            Assert.Equal(5, post.GetDistance2D(new Vertex(4, 5, 0)), 6);
            Assert.True(post.GetClosestPoint2D(new Vertex(4, 5)).Equals2D(new Vertex(1, 1)));
        }
    }
}
