/*
 * Breaks a geometry into axis-aligned rectangles that each span the full horizontal band from
 * yBottom to yTop. GetRectangles first stores the band limits in fields, and IntersectAtX,
 * GetSpanCoverage, ClipToBand and CreateRectangle all read them, so these helpers only make sense
 * during that call. The geometry is clipped to the band. Each resulting polygon is then swept with
 * vertical cuts at its vertex X values. A strip between two neighbouring cuts becomes a rectangle
 * when both cuts, and the cut midway between them, cover the whole band. Rectangles from all
 * polygons are returned sorted by their left edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Linemerge;
using LinearRing = NetTopologySuite.Geometries.LinearRing;

namespace Solar.Standalone.Geometry
{
    public class Rectangulator
    {
        /// <summary>
        /// Band limits for the current GetRectangles call; every helper reads these instead of
        /// taking them as arguments.
        /// </summary>
        private double bottom;
        private double top;
        public Rectangulator() { }

        public IList<Polygon> GetRectangles(NetTopologySuite.Geometries.Geometry geometry, double yBottom, double yTop)
        {
            bottom = yBottom;
            top = yTop;
            List<Polygon> rectangles = new List<Polygon>();
            foreach (Polygon polygon in ClipToBand(geometry))
            {
                rectangles.AddRange(SplitIntoRectangles(polygon));
            }

            // Rectangles from separate polygons are interleaved by their left X, so the order
            // holds across the whole band rather than per polygon.
            return rectangles.OrderBy(a => a.EnvelopeInternal.MinX)
                       .ToArray();
        }

        /// <summary>
        /// Walks the polygon's vertex X values from left to right. A rectangle forms from two
        /// consecutive Xs whose vertical cuts, and the cut midway between them, span the full band.
        /// A cut that does not span the full band discards any pending left edge.
        /// </summary>
        private List<Polygon> SplitIntoRectangles(Polygon polygon)
        {
            List<Polygon> rectangles = new List<Polygon>();
            List<double> fullCutXs = new List<double>();
            foreach (double x in GetDistinctXs(polygon))
            {
                NetTopologySuite.Geometries.Geometry cut = IntersectAtX(polygon, x);
                bool reachesTop = false;
                bool reachesBottom = false;
                // A cut that is a point, is empty, or is anything other than one continuous line
                // leaves both flags false and so counts as short.
                GetSpanCoverage(cut, ref reachesTop, ref reachesBottom);
                if (reachesTop && reachesBottom)
                {
                    fullCutXs.Add(x);
                }
                else
                {
                    fullCutXs.Clear();
                }

                // The right edge of a pair is the left edge of the next one. For example, full cuts
                // at 0, 5, 7 and 9 give rectangles [0,5], [5,7] and [7,9]; a notch between two full
                // cuts leaves its middle cut short, and no rectangle is made there.
                if (fullCutXs.Count == 2)
                {
                    bool midTop = false;
                    bool midBottom = false;
                    GetSpanCoverage(IntersectAtX(polygon, (fullCutXs[0] + fullCutXs[1]) / 2), ref midTop, ref midBottom);
                    if (midTop && midBottom)
                    {
                        rectangles.Add(CreateRectangle(fullCutXs[0], fullCutXs[1]));
                    }
                    // Dropping only the older X keeps the list at most two values long.
                    fullCutXs.RemoveAt(0);
                }
            }

            return rectangles;
        }

        private NetTopologySuite.Geometries.Geometry IntersectAtX(Polygon polygon, double x)
        {
            LineString lineString = new LineString(new[]
                                                   {
                                                       new Coordinate(x, bottom),
                                                       new Coordinate(x, top)
                                                   });
            return polygon.Intersection(lineString);
        }

        private static double[] GetDistinctXs(Polygon polygon)
        {
            // A polygon's coordinates include each ring's closing point, which repeats its first,
            // so Distinct is needed. Sorting gives the left-to-right sweep that
            // SplitIntoRectangles relies on.
            return polygon.Coordinates.Select(a => a.X)
                   .Distinct()
                   .OrderBy(a => a)
                   .ToArray();
        }

        private void GetSpanCoverage(NetTopologySuite.Geometries.Geometry geometry, ref bool reachesTop, ref bool reachesBottom)
        {
            switch (geometry)
            {
                // A single line is measured directly, and its result overwrites whatever flags the
                // caller passed in.
                case LineString lineString:
                    GetSpanCoverage(lineString, out reachesTop, out reachesBottom);
                    break;
                case MultiLineString multiLineString:
                {
                    // Several pieces count only when LineMerger joins them end to end into exactly
                    // one line. Two separate pieces, as when the cut crosses a hole, leave both
                    // flags unchanged.
                    var merger = new LineMerger();
                    merger.Add(geometry);
                    var merged = merger.GetMergedLineStrings();
                    if (merged != null && merged.Count == 1)
                    {
                        var mergedLine = merged.FirstOrDefault() as LineString;
                        GetSpanCoverage(mergedLine, out reachesTop, out reachesBottom);
                    }

                    break;
                }
            }
        }

        private void GetSpanCoverage(LineString lineString, out bool reachesTop, out bool reachesBottom)
        {
            var max = lineString.Coordinates.Max(p => p.Y);
            var min = lineString.Coordinates.Min(t => t.Y);
            // The comparison is exact. Because the line is continuous and the cut runs from bottom
            // to top, hitting both ends exactly means the whole band is covered. For example, with
            // bottom 0 and top 10, a cut covering only Y 0 to 8 gives reachesTop false.
            reachesTop = max == top;
            reachesBottom = min == bottom;
        }

        private IEnumerable<Polygon> ClipToBand(NetTopologySuite.Geometries.Geometry geometry)
        {
            Envelope envelopeInternal = geometry.EnvelopeInternal;
            // The band is as wide as the geometry's envelope, so clipping only trims in Y and
            // never cuts anything off in X.
            Polygon band = new Polygon(new LinearRing(new[]
                                                        {
                                                            new Coordinate(envelopeInternal.MinX, bottom),
                                                            new Coordinate(envelopeInternal.MaxX, bottom),
                                                            new Coordinate(envelopeInternal.MaxX, top),
                                                            new Coordinate(envelopeInternal.MinX, top),
                                                            new Coordinate(envelopeInternal.MinX, bottom)
                                                        }));
            NetTopologySuite.Geometries.Geometry clipped = geometry.Intersection(band);
            // A multi-part clip result arrives as a collection, and only its polygon members are
            // kept.
            var collection = clipped as GeometryCollection;
            if (collection != null)
            {
                return collection.OfType<Polygon>();
            }

            if (clipped is Polygon polygon)
            {
                return new[]
                       {
                           polygon
                       };
            }

            // A non-polygon result, such as an empty geometry or a line along a band edge, gives
            // no polygons and therefore no rectangles.
            return Array.Empty<Polygon>();
        }

        private Polygon CreateRectangle(double x1, double x2)
        {
            // The ring lists bottom-left, bottom-right, top-right and top-left, then repeats the
            // first point to close. This order holds because callers pass x1 below x2.
            return new Polygon(new LinearRing(new[]
                                              {
                                                  new Coordinate(x1, bottom),
                                                  new Coordinate(x2, bottom),
                                                  new Coordinate(x2, top),
                                                  new Coordinate(x1, top),
                                                  new Coordinate(x1, bottom)
                                              }));
        }
    }
}
