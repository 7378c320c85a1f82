/*
 * Builds a triangle mesh over points laid out in rows of equal Y. The points are sorted once into
 * CoordinateRows, which regroups them into CoordinateRow runs each time it is enumerated.
 * GetTriangles measures the typical row and column gaps, then zips each pair of neighbouring rows
 * together with quads, fans and single triangles. It keeps only triangles whose vertices lie
 * within about one column gap of each other in X. The triangles list and previousRow are working
 * state, set at the start of GetTriangles and cleared before it returns. With Stitch set, every
 * spacing check passes and extra fans fill the gaps beside skipped points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using NetTopologySuite.Geometries;
using Solar.Standalone.Extensions;

namespace Solar.Standalone.Geometry
{
    public class TriangulateGrid
    {
        private readonly CoordinateRows   rows;
        private          List<Triangle>   triangles;
        private          CoordinateRow    previousRow;
        /// <summary>
        /// These hold the value MostCommon picks from the X gaps within rows and from the gaps
        /// between row Ys. Each is double.MaxValue when there are no gaps.
        /// </summary>
        private          double           columnSpacing;
        private          double           rowSpacing;
        private          bool             stitch;

        public TriangulateGrid(IReadOnlyCollection<Coordinate> coordinates)
        {
            rows = new CoordinateRows(coordinates);
        }

        public bool Stitch
        {
            get => stitch;
            set => stitch = value;
        }

        public IReadOnlyCollection<Triangle> GetTriangles()
        {
            if (!rows.Any())
            {
                return Array.Empty<Triangle>();
            }

            // Spacing is measured over the whole grid before any rows are joined, so AddTriangle
            // can filter against it.
            ComputeSpacing();
            var enumerator = rows.GetEnumerator();
            if (!enumerator.MoveNext())
            {
                return Array.Empty<Triangle>();
            }

            triangles = new List<Triangle>();
            previousRow = enumerator.Current;
            while (enumerator.MoveNext())
            {
                var row = enumerator.Current;
                // Rows further apart than the tolerance are left unjoined. For example, with a row
                // spacing of 1 the limit is 1.01, so rows at Y 2 and 5 get no triangles, though
                // previousRow still moves on.
                if (IsWithinSpacing(previousRow, row))
                {
                    TriangulateRows(row);
                }

                previousRow = row;
            }

            // AsReadOnly wraps the list, which stays reachable only through the result once the
            // field is cleared.
            var result = this.triangles.AsReadOnly();
            previousRow = null;
            triangles = null;
            return result;
        }

        private bool IsWithinSpacing(CoordinateRow a, CoordinateRow b)
        {
            if (Stitch)
            {
                return true;
            }

            // The 1.01 factor lets gaps up to 1% above the spacing pass. When the spacing is
            // double.MaxValue, the product overflows to infinity, so every finite gap passes.
            return Math.Abs(b.GetKey() - a.GetKey()) <= (rowSpacing * 1.01);
        }

        private bool IsWithinSpacing(Coordinate a, Coordinate b)
        {
            if (Stitch)
            {
                return true;
            }

            // Only X is compared, so a triangle is judged solely by its horizontal reach. With a
            // column spacing of 2, points at X 0 and 2 pass, but 0 and 3 do not.
            return Math.Abs(b.X - a.X) <= (columnSpacing * 1.01);
        }

        /// <summary>
        /// Merges the previous row and this row like a zipper. The starts are aligned first, quads are
        /// emitted while both rows advance together, and the last pair is closed at the end.
        /// </summary>
        private void TriangulateRows(CoordinateRow row)
        {
            var previousRowPoints = previousRow.GetEnumerator();
            var rowPoints = row.GetEnumerator();
            if (!previousRowPoints.MoveNext() || !rowPoints.MoveNext())
            {
                return;
            }

            // If one row ends before reaching the other's first X, the rows do not overlap and
            // nothing more is added.
            if (!AlignStarts(previousRowPoints, rowPoints))
            {
                return;
            }

            bool advanced;
            Coordinate lastL;
            Coordinate lastR;
            do
            {
                advanced = Step(previousRowPoints, rowPoints, out lastL, out lastR);
            } while (advanced);

            // After the loop, one enumerator may already sit on a point beyond the last pair.
            // CloseEnd ties that point to the pair.
            CloseEnd(previousRowPoints, rowPoints, lastL, lastR);
        }

        private bool Step(IEnumerator<Coordinate> l1, IEnumerator<Coordinate> l2, out Coordinate lastL, out Coordinate lastR)
        {
            var previousL = l1.Current;
            var previousR = l2.Current;
            // Both rows advance together. If either runs out, the loop stops and reports the pair
            // from before the move.
            var reachedL = l1.MoveNext();
            var reachedR = l2.MoveNext();
            if (!reachedL || !reachedR)
            {
                lastL = previousL;
                lastR = previousR;
                return false;
            }

            var currentL = l1.Current;
            var currentR = l2.Current;
            // The first CatchUp handles the left row lagging and the second handles the right row
            // lagging. A plain quad forms only when both current X values are equal.
            if (!CatchUp(l1, l2, previousL, previousR) && !CatchUp(l2, l1, previousR, previousL))
            {
                AddQuad(previousL, previousR, currentL, currentR);
            }

            // A catch-up may have moved an enumerator further, so the pair is read again rather
            // than reusing currentL and currentR.
            lastL = l1.Current;
            lastR = l2.Current;
            return true;
        }

        private bool CatchUp(IEnumerator<Coordinate> l1, IEnumerator<Coordinate> l2, Coordinate previousL, Coordinate previousR)
        {
            var currentL = l1.Current;
            var currentR = l2.Current;
            if (currentL.X >= currentR.X)
            {
                return false;
            }

            // Worked case with Stitch off: the previous pair is at X 0, l1 continues 1, 2, 3 and
            // l2 continues 3. AdvanceTo collects 1 and 2 and stops l1 on 3. That gives triangles
            // (0, 1, 0') and (2, 3, 3'), and the area between 1, 2 and the right row is left to
            // StitchGap.
            if (!AdvanceTo(l1, currentR.X, out var accumulated))
            {
                // The lagging row ran out before reaching currentR's X, so the quad is closed and
                // every remaining point is fanned to currentR.
                AddQuad(previousL, previousR, currentL, currentR);
                AddFan(accumulated, currentR);
            }
            else
            {
                AddTriangle(previousL, accumulated.First(), previousR);
                AddTriangle(accumulated.Last(), l1.Current, currentR);
                StitchGap(l1, previousL, previousR, currentR, accumulated);
            }

            return true;
        }

        private void StitchGap(IEnumerator<Coordinate> l1, Coordinate previousL, Coordinate previousR, Coordinate currentR, IReadOnlyCollection<Coordinate> accumulated)
        {
            if (!Stitch)
            {
                return;
            }

            // In the earlier example, accumulated is [1, 2] and halfway is 0. The first fan has
            // one point and adds nothing, the second adds (1, 3', 2), and the last triangle is (1,
            // 0', 3').
            var halfway = (accumulated.Count - 1) / 2;
            AddFan(accumulated.Take(halfway + 1), previousR);
            AddFan(accumulated.Skip(halfway), currentR);
            AddTriangle(accumulated.ElementAt(halfway), previousR, currentR);
        }

        /// <summary>
        /// Joins consecutive points to apex. Fewer than two points give no triangle.
        /// </summary>
        private void AddFan(IEnumerable<Coordinate> coordinates, Coordinate apex)
        {
            if (!coordinates.Any())
            {
                return;
            }

            var previous = coordinates.First();
            foreach (var coordinate in coordinates.Skip(1))
            {
                AddTriangle(previous, apex, coordinate);
                previous = coordinate;
            }
        }

        private void AddQuad(Coordinate first, Coordinate second, Coordinate third, Coordinate fourth)
        {
            // The quad is split along the diagonal from first to fourth, which in Step runs from
            // the previous left point to the current right point.
            AddTriangle(first, second, fourth);
            AddTriangle(first, fourth, third);
        }

        private void AddTriangle(Coordinate first, Coordinate second, Coordinate third)
        {
            // A triangle is dropped when any of its three vertex pairs spans more than the X
            // tolerance.
            if (!IsWithinSpacing(first, second))
            {
                return;
            }

            if (!IsWithinSpacing(first, third))
            {
                return;
            }

            if (!IsWithinSpacing(second, third))
            {
                return;
            }

            triangles.Add(new Triangle(first, second, third));
        }

        private bool AlignStarts(IEnumerator<Coordinate> l1, IEnumerator<Coordinate> l2)
        {
            // The row that starts further left skips ahead to the other's first X, and its last
            // skipped point forms one triangle with both current points. For example, l1 at 0, 1,
            // 3 and l2 at 2 skips 0 and 1 and adds (1, 2, 3).
            if (l1.Current.X < l2.Current.X)
            {
                if (!AdvanceTo(l1, l2.Current.X, out var skippedL))
                {
                    return false;
                }

                // Last cannot fail here, because AdvanceTo always collects the starting point when
                // it is behind x.
                var lastSkipped = skippedL.Last();
                AddTriangle(lastSkipped, l2.Current, l1.Current);
            }

            // This check runs after the first branch because l1 may have overshot. In that example
            // l1 now sits at 3, so l2 advances from 2 until it reaches X 3 or more.
            if (l2.Current.X < l1.Current.X)
            {
                if (!AdvanceTo(l2, l1.Current.X, out var skippedR))
                {
                    return false;
                }

                var lastSkipped = skippedR.Last();
                AddTriangle(lastSkipped, l2.Current, l1.Current);
            }

            return true;
        }

        private void CloseEnd(IEnumerator<Coordinate> l1, IEnumerator<Coordinate> l2, Coordinate lastL, Coordinate lastR)
        {
            if (lastL == null || lastR == null)
            {
                return;
            }

            // Only an enumerator whose Current is a non-null Coordinate contributes, and each such
            // point forms one triangle with the last pair.
            if (l1.Current is Coordinate currentL)
            {
                AddTriangle(lastL, lastR, currentL);
            }

            if (l2.Current is Coordinate currentR)
            {
                AddTriangle(lastL, lastR, currentR);
            }
        }

        /// <summary>
        /// Returns true with l1 left on the first point at or beyond x, and accumulated holding the
        /// points passed over, starting with the one current at the call. Returns false when l1
        /// runs out, with accumulated holding every remaining point.
        /// </summary>
        private static bool AdvanceTo(IEnumerator<Coordinate> l1, double x, out IReadOnlyCollection<Coordinate> accumulated)
        {
            if (l1.Current.X >= x)
            {
                accumulated = Array.Empty<Coordinate>();
                return true;
            }

            var list = new List<Coordinate>
                       {
                           l1.Current
                       };

            accumulated = list;
            while (l1.MoveNext())
            {
                if (l1.Current.X >= x)
                {
                    return true;
                }

                list.Add(l1.Current);
            }

            return false;
        }

        private void ComputeSpacing()
        {
            var rowGaps = GetRowGaps(rows);
            var columnGaps = rows.SelectMany(a => GetColumnGaps(a));
            // With no gaps, as with a single row or rows of one point each, the spacing becomes
            // double.MaxValue, which turns that check off.
            rowSpacing = rowGaps.Any() ? rowGaps.MostCommon() : double.MaxValue;
            columnSpacing = columnGaps.Any() ? columnGaps.MostCommon() : double.MaxValue;
        }

        private static IEnumerable<double> GetColumnGaps(CoordinateRow sourceRow)
        {
            // Each row holds at least one point, so First cannot fail, and a one-point row yields
            // no gap.
            var previous = sourceRow.First();
            foreach (var coordinate in sourceRow.Skip(1))
            {
                yield return coordinate.X - previous.X;
                previous = coordinate;
            }
        }

        private IEnumerable<double> GetRowGaps(IEnumerable<CoordinateRow> sourceRows)
        {
            // This First is reached only after GetTriangles has checked that at least one row
            // exists.
            var current = sourceRows.First();
            foreach (var row in sourceRows.Skip(1))
            {
                yield return row.GetKey() - current.GetKey();
                current = row;
            }
        }

        /// <summary>
        /// Holds a sorted copy of the input, taken once, and splits it lazily into rows of equal Y
        /// on each enumeration. Every enumeration in GetTriangles therefore regroups it.
        /// </summary>
        private sealed class CoordinateRows : IEnumerable<CoordinateRow>
        {
            private IReadOnlyCollection<Coordinate> coordinates;

            public CoordinateRows(IEnumerable<Coordinate> coordinates)
            {
                this.coordinates = Sort(coordinates);
            }

            private static IReadOnlyCollection<Coordinate> Sort(IEnumerable<Coordinate> coordinates)
            {
                var list = coordinates.ToList();
                list.Sort(new CoordinateComparer());
                return list.AsReadOnly();
            }

            public IEnumerator<CoordinateRow> GetEnumerator()
            {
                var enumerator = coordinates.GetEnumerator();
                if (!enumerator.MoveNext())
                {
                    yield break;
                }

                // TryReadRow leaves the enumerator on the first point of the next row, which the
                // following call starts from.
                while (TryReadRow(enumerator, out var row))
                {
                    yield return row;
                }
            }

            private static bool TryReadRow(IEnumerator<Coordinate> enumerator, out CoordinateRow row)
            {
                // A null Current is taken as the end of the sorted list.
                if (enumerator.Current == null)
                {
                    row = null;
                    return false;
                }

                var y = enumerator.Current.Y;
                var list = new List<Coordinate>
                           {
                               enumerator.Current
                           };
                // Grouping compares Y exactly and only joins consecutive points, so equal Ys form
                // one row only when the sort places them together.
                while (enumerator.MoveNext() && enumerator.Current.Y == y)
                {
                    list.Add(enumerator.Current);
                }

                row = new CoordinateRow(y, list);
                return true;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// One row, with its Y as the key and its points in sorted order, exposed both as a
        /// grouping and as a read-only collection.
        /// </summary>
        private sealed class CoordinateRow : IGrouping<double, Coordinate>, IReadOnlyCollection<Coordinate>
        {
            private readonly double                          key;
            private readonly IReadOnlyCollection<Coordinate> coordinates;

            public CoordinateRow(double key, IReadOnlyCollection<Coordinate> coordinates)
            {
                this.key = key;
                this.coordinates = coordinates;
            }

            public double GetKey()
            {
                return key;
            }

            public IReadOnlyCollection<Coordinate> GetCoordinates()
            {
                return coordinates;
            }

            double IGrouping<double, Coordinate>.Key => GetKey();

            public int Count => GetCoordinates().Count;

            public IEnumerator<Coordinate> GetEnumerator()
            {
                return GetCoordinates().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
