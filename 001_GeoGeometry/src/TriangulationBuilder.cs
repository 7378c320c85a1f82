/*
 * Builds a triangulated surface from a list of vertices by incremental Delaunay insertion
 * (Bowyer–Watson) inside a large enclosing triangle. Before that, registered break lines are split
 * into segments whose endpoints become extra points. Break line, outer, hide and show polygon
 * vertices are snapped onto surface points at two-decimal precision. After the enclosing
 * triangle's triangles are dropped, triangles are filtered in a fixed order: outer polygons, then
 * hide polygons with show-polygon exceptions, then the optional maximum edge length. An edge list
 * is then built from the surviving triangles; SwapEdge uses it to flip a diagonal shared by two
 * triangles and rebuilds it after each flip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geo.Geometry
{
    /// <summary>
    /// Holds the input constraints between calls: the Add methods only record lines and polygons,
    /// and nothing is triangulated until Build runs, which replaces _triangles and _edges each
    /// time.
    /// </summary>
    public class TriangulationBuilder
    {
        /// <summary>
        /// Null until Build runs; each Build replaces it with a new list, and SwapEdge changes the
        /// Triangle objects inside it in place.
        /// </summary>
        private List<Triangle> _triangles;
        /// <summary>
        /// Filled by BuildEdges at the end of Build and after each swap; SwapEdge looks edges up
        /// here.
        /// </summary>
        private List<SurfaceEdge> _edges;

        /// <summary>
        /// Upper bound on the passes GetBreakLinePoints makes; a pass that splits nothing ends the
        /// loop earlier, and after ten passes some segments may still be encroached.
        /// </summary>
        private const int MaxSplitIteration = 10;

        /// <summary>
        /// Returns the live list, not a copy, so callers see later swaps; it is null before the
        /// first Build.
        /// </summary>
        public List<Triangle> Triangles
        {
            get { return _triangles; }
        }

        /// <summary>
        /// Read only by ApplyMaxEdgeLength; while false, MaxEdgeLength is ignored, even a
        /// non-positive value.
        /// </summary>
        public bool UseMaxEdgeLength { get; set; }

        public double MaxEdgeLength { get; set; }

        /// <summary>
        /// When true, each snapped break line is cut by Line.Split with BreakLineInterpolateStep
        /// before encroachment splitting.
        /// </summary>
        public bool UseBreakLineInterpolate { get; set; }
        public double BreakLineInterpolateStep { get; set; }

        /// <summary>
        /// Break lines are read by Build and again by SwapEdge, which refuses flips that cross
        /// them.
        /// </summary>
        private List<Line> _breakLines = new List<Line>();
        private List<Polygon> _outerPolygons = new List<Polygon>();
        private List<Polygon> _hidePolygons = new List<Polygon>();
        private List<Polygon> _showPolygons = new List<Polygon>();

        /// <summary>
        /// Both optional steps start off, so MaxEdgeLength 100 and step 1 only matter once the
        /// matching flag is set.
        /// </summary>
        public TriangulationBuilder()
        {
            UseMaxEdgeLength = false;
            MaxEdgeLength = 100;
            UseBreakLineInterpolate = false;
            BreakLineInterpolateStep = 1;
        }

        /// <summary>
        /// Works on a copy of the list, so sourcePoints keeps its length; the enclosing-triangle
        /// vertices and break line points are added only to the copy.
        /// </summary>
        public void Build(List<Vertex> sourcePoints)
        {
            List<Vertex> points = new List<Vertex>(sourcePoints);

            // Reset first, so an early return leaves empty results rather than those of a previous
            // Build.
            _triangles = new List<Triangle>();
            _edges = new List<SurfaceEdge>();

            //формируем множество сегментов линий разлома
            List<Line> breakLineSegmentsAll = new List<Line>();

            // Endpoints are snapped first, so a break line ending on a surface point (within two
            // decimals) reuses that point's exact coordinates and height instead of creating a
            // near duplicate.
            foreach (var line in _breakLines)
            {
                Vertex startVert = line.StartPoint;
                Vertex endVert = line.EndPoint;

                //сопостовляем точки линий с точками поверхности
                SnapPoint(startVert, points);
                SnapPoint(endVert, points);

                Line segment = new Line(startVert, endVert);

                if (UseBreakLineInterpolate)
                {
                    breakLineSegmentsAll.AddRange(segment.Split(BreakLineInterpolateStep));
                }
                else
                {
                    breakLineSegmentsAll.Add(segment);
                }
            }

            // Returns the endpoints of every final segment, original ends and split points alike,
            // so many of them repeat existing points; the duplicate pass below removes those.
            List<Vertex> breakLinePoints = GetBreakLinePoints(breakLineSegmentsAll, points);
            //вставляем точки вместе с remove encroachment
            points.AddRange(breakLinePoints);

            //Обнуляем точки с координатами в одной плоскости и оставляем по одной
            int pointCount = points.Count;
            int i;

            // Each point is compared with earlier ones on X and Y rounded to two decimals, and the
            // later copy is removed; pointCount follows the shrinking list.
            for (i = 0; i < pointCount; i++)
            {
                for (int j = 0; j < i; j++)
                {
                    if (points[i].Equals2D(points[j], 2))
                    {
                        points.RemoveAt(i);
                        --i;
                        --pointCount;
                    }
                }
            }

            // Fewer than three distinct points cannot form a triangle; Build then returns with
            // empty _triangles and _edges and runs no filtering.
            if (pointCount < 3)
            {
                return; // ERROR - нельзя построить
            }

            //сопостовляем точки поверхности с точками полигонов
            SnapPolygonsToPoints(points);

            // добавляем фиктивные точки
            points.Add(new Vertex());
            // Three placeholder vertices take indices pointCount, pointCount+1 and pointCount+2;
            // their coordinates are set below once the bounding box is known.
            points.Add(new Vertex());
            points.Add(new Vertex());

            // создаем массив для списков смежных треугольников
            int[] v1 = new int[pointCount * 3];
            // Parallel arrays describe triangle k: vertex indices v1[k], v2[k], v3[k],
            // circumcircle centre x_cr[k], y_cr[k] and squared radius r_sq[k]. fv1 and fv2 hold
            // the directed edges of triangles removed for the current point.
            int[] v2 = new int[pointCount * 3];
            int[] v3 = new int[pointCount * 3];
            double[] x_cr = new double[pointCount * 3];
            double[] y_cr = new double[pointCount * 3];
            double[] r_sq = new double[pointCount * 3];

            int j1 = 0;
            double xmin, ymin, xmax, ymax, dx, dy, xmid, ymid;
            double x, y;
            int[] fv1 = new int[pointCount * 3];
            int[] fv2 = new int[pointCount * 3];

            // определяем прямоугольник, содержащий все быстки
            xmin = points[0].X;
            xmax = xmin;
            ymin = points[0].Y;
            ymax = ymin;

            // The bounding box covers only the real points, indices below pointCount.
            for (int i1 = 0; i1 < pointCount; i1++)
            {
                if (points[i1].X < xmin)
                {
                    xmin = points[i1].X;
                }

                if (points[i1].X > xmax)
                {
                    xmax = points[i1].X;
                }

                if (points[i1].Y < ymin)
                {
                    ymin = points[i1].Y;
                }

                if (points[i1].Y > ymax)
                {
                    ymax = points[i1].Y;
                }
            }

            // Worked example: real points spanning X 0..10 and Y 0..4 give dx 10, dy 4 and middle
            // (5, 2). The enclosing triangle below then has corners (-15, -6), (25, -6) and (5,
            // 10), which contains that box.
            dx = xmax - xmin;
            dy = ymax - ymin;
            xmid = (xmin + xmax) / 2.0;
            ymid = (ymin + ymax) / 2.0;

            int firstFictivePointIndex = pointCount;

            // добавляем точки охватывающего треугольника
            i = firstFictivePointIndex;
            // The enclosing vertices get height 0; every triangle that uses them is discarded
            // later, so this height never reaches the result.
            points[i].X = xmid - dx * 2.0;
            points[i].Y = ymid - dy * 2.0;
            points[i].Z = 0.0;
            v1[0] = i;
            i = i + 1;
            points[i].X = xmid + dx * 2.0;
            points[i].Y = ymid - dy * 2.0;
            points[i].Z = 0.0;
            v2[0] = i;
            i = i + 1;
            points[i].X = xmid;
            points[i].Y = ymid + dy * 2.0;
            points[i].Z = 0.0;
            v3[0] = i;

            // определяем количество и параметры первого треугольника в списке
            int numberOfTriangles = 1;
            // The enclosing triangle is the only triangle at the start, stored in slot 0 with its
            // circumcircle.
            Circum(points[v1[0]].X, points[v1[0]].Y, points[v2[0]].X, points[v2[0]].Y, points[v3[0]].X, points[v3[0]].Y,
                ref x_cr[0], ref y_cr[0], ref r_sq[0]);

            // добавляем остальные точки и корректируем список треугольников
            for (int i1 = 0; i1 < pointCount; i1++)
            {
                // Inserts point i1: every triangle whose circumcircle strictly contains the point
                // is removed, and its three directed edges are saved in fv1/fv2.
                int edgeCount = 0;
                x = points[i1].X;
                y = points[i1].Y;

                for (int j = 0; j < numberOfTriangles; j++)
                {
                    dx = x_cr[j] - x;
                    dy = y_cr[j] - y;

                    // The test is strict, so a point exactly on a circumcircle leaves that
                    // triangle in place.
                    if (dx * dx + dy * dy < r_sq[j])
                    {
                        fv1[edgeCount] = v1[j];
                        fv2[edgeCount] = v2[j];

                        edgeCount = edgeCount + 1;

                        fv1[edgeCount] = v2[j];
                        fv2[edgeCount] = v3[j];
                        edgeCount = edgeCount + 1;

                        fv1[edgeCount] = v3[j];
                        fv2[edgeCount] = v1[j];
                        edgeCount = edgeCount + 1;

                        // The last triangle is moved into slot j and j is decremented, so the
                        // moved triangle is tested too; triangle order is not preserved.
                        numberOfTriangles = numberOfTriangles - 1;

                        v1[j] = v1[numberOfTriangles];
                        v2[j] = v2[numberOfTriangles];
                        v3[j] = v3[numberOfTriangles];
                        x_cr[j] = x_cr[numberOfTriangles];
                        y_cr[j] = y_cr[numberOfTriangles];
                        r_sq[j] = r_sq[numberOfTriangles];

                        j = j - 1;
                    }
                }

                // An edge listed as (a, b) by one removed triangle and (b, a) by another lies
                // inside the hole. Both copies are marked -1, so only the hole's outline remains.
                for (int j = 0; j < edgeCount - 1; j++)
                {
                    j1 = j + 1;

                    for (int j3 = j1; j3 < edgeCount; j3++)
                    {
                        if (fv1[j] == fv2[j3] && fv2[j] == fv1[j3])
                        {
                            fv1[j] = -1;
                            fv2[j] = -1;
                            fv1[j3] = -1;
                            fv2[j3] = -1;
                        }
                    }
                }

                // Each remaining outline edge is joined to the new point to form a triangle, and
                // its circumcircle is stored for later insertions.
                for (int j = 0; j < edgeCount; j++)
                {
                    if (fv1[j] >= 0 && fv2[j] >= 0)
                    {
                        v1[numberOfTriangles] = fv1[j];
                        v2[numberOfTriangles] = fv2[j];
                        v3[numberOfTriangles] = i1;

                        Circum(points[v1[numberOfTriangles]].X, points[v1[numberOfTriangles]].Y,
                            points[v2[numberOfTriangles]].X, points[v2[numberOfTriangles]].Y,
                            points[v3[numberOfTriangles]].X,
                            points[v3[numberOfTriangles]].Y,
                            ref x_cr[numberOfTriangles], ref y_cr[numberOfTriangles], ref r_sq[numberOfTriangles]);

                        numberOfTriangles = numberOfTriangles + 1;
                    }
                }
            }

            //фильтруем массив треугольников - удаляем фиктивные
            for (i = 0; i < numberOfTriangles; i++)
            {
                // Triangles using any enclosing vertex (index pointCount or above) are removed
                // with the same move-last-into-slot step.
                if (v1[i] >= pointCount || v2[i] >= pointCount || v3[i] >= pointCount)
                {
                    numberOfTriangles = numberOfTriangles - 1;
                    v1[i] = v1[numberOfTriangles];
                    v2[i] = v2[numberOfTriangles];
                    v3[i] = v3[numberOfTriangles];
                    x_cr[i] = x_cr[numberOfTriangles];
                    y_cr[i] = y_cr[numberOfTriangles];
                    r_sq[i] = r_sq[numberOfTriangles];
                    i = i - 1;
                }
            }

            //строим список граней по полученным триугольникам
            for (i = 0; i < numberOfTriangles; i++)
            {
                _triangles.Add(new Triangle(points[v1[i]], points[v2[i]], points[v3[i]]));
            }

            //удаление по внешним контурам
            ApplyOuterPolygons();

            //удаление по контурам скрытия
            ApplyHiddenAndShowPolygons();

            //удаление по MaxEdgeLenght
            ApplyMaxEdgeLength();

            // рёбра для SwapEdge
            BuildEdges(_triangles);
        }

        /// <summary>
        /// Runs after duplicate removal, so polygon vertices align with the point set actually
        /// triangulated. It overwrites the coordinates of each vertex enumerated by polygon.Points.
        /// </summary>
        private void SnapPolygonsToPoints(List<Vertex> points)
        {
            foreach (var polygon in _hidePolygons)
            {
                foreach (var vert in polygon.Points)
                {
                    SnapPoint(vert, points);
                }
            }

            foreach (var polygon in _showPolygons)
            {
                foreach (var vert in polygon.Points)
                {
                    SnapPoint(vert, points);
                }
            }

            foreach (var polygon in _outerPolygons)
            {
                foreach (var vert in polygon.Points)
                {
                    SnapPoint(vert, points);
                }
            }
        }

        /// <summary>
        /// Copies X, Y and Z of any point that matches sourcePnt in X and Y at two decimals into
        /// sourcePnt. The loop does not stop at a match, so the last match wins. Example: a vertex
        /// at (10.001, 5.004) takes the coordinates and height of a surface point at (10.0, 5.0).
        /// </summary>
        private void SnapPoint(Vertex sourcePnt, List<Vertex> points)
        {
            const int ROUND = 2;

            foreach (var pnt in points)
            {
                if (sourcePnt.Equals2D(pnt, ROUND))
                {
                    sourcePnt.X = pnt.X;
                    sourcePnt.Y = pnt.Y;
                    sourcePnt.Z = pnt.Z;
                }
            }
        }

        /// <summary>
        /// Stores the line without checks; Build snaps and splits it, and SwapEdge tests flips
        /// against it.
        /// </summary>
        public void AddBreakline(Line line)
        {
            _breakLines.Add(line);
        }

        /// <summary>
        /// Invalid polygons are rejected with an exception; unlike AddHidePolygon, an empty one is
        /// still stored.
        /// </summary>
        public void AddOuterPolygon(Polygon polygon)
        {
            if (!polygon.IsValid)
            {
                throw new Exception("Invalid polygon");
            }

            _outerPolygons.Add(polygon);
        }

        public void AddHidePolygon(Polygon polygon)
        {
            if (!polygon.IsValid)
            {
                throw new Exception("Invalid polygon");
            }

            // Empty hide polygons are skipped silently after the validity check.
            if (polygon.IsEmpty)
            {
                return;
            }

            _hidePolygons.Add(polygon);
        }

        public void AddShowPolygon(Polygon polygon)
        {
            if (!polygon.IsValid)
            {
                throw new Exception("Передана некоректная геометрия контура скрытия");
            }

            _showPolygons.Add(polygon);
        }

        /// <summary>
        /// Returns false in three cases: p1–p2 is not an edge of the current triangulation; the
        /// edge borders other than two triangles, as at the boundary or beside a removed triangle;
        /// or a break line crosses it away from its ends. Otherwise it flips the edge and rebuilds
        /// _edges.
        /// </summary>
        public bool SwapEdge(Vertex p1, Vertex p2)
        {
            SurfaceEdge findEdge = FindEdge(p1, p2, _edges);

            if (findEdge == null)
            {
                return false;
            }

            if (findEdge.Triangles.Count != 2)
            {
                return false;
            }

            List<Line> breakLines = new List<Line>(_breakLines);

            Line findLine = findEdge.Line;
            // проверим что бы линия перебрасывания не была продолжением линии разлома
            foreach (var line in breakLines)
            {
                // A null from IntersectLimit2D is read as no crossing. Touching the edge only at
                // one of its endpoints, compared at two decimals, is allowed; any other
                // intersection blocks the flip.
                var intersPnt = line.IntersectLimit2D(findLine);

                if (intersPnt == null)
                {
                    continue;
                }

                if (intersPnt.Equals2D(findLine.StartPoint, 2))
                {
                    continue;
                }

                if (intersPnt.Equals2D(findLine.EndPoint, 2))
                {
                    continue;
                }

                return false;
            }

            SwapByInternalEdge(findEdge);

            // перестраиваем ребра
            BuildEdges(_triangles);

            return true;
        }

        /// <summary>
        /// Removes each triangle with any side longer than MaxEdgeLength as measured by
        /// Line.Length; a side exactly equal is kept. Example: with limit 100, a triangle with
        /// sides 60, 80 and 100 stays, while one with a side of 100.5 goes.
        /// </summary>
        private void ApplyMaxEdgeLength()
        {
            if (!UseMaxEdgeLength)
            {
                return;
            }

            if (MaxEdgeLength <= 0)
            {
                throw new ArgumentException("Not valid MaxEdgeLength");
            }

            // Removals are collected first and applied after the loop, so the indexed walk over
            // _triangles is not disturbed.
            List<Triangle> removeTriangles = new List<Triangle>();

            for (int i = 0; i < _triangles.Count; i++)
            {
                Triangle triangle = _triangles[i];

                Line line1 = new Line(triangle.P1, triangle.P2);
                Line line2 = new Line(triangle.P2, triangle.P3);
                Line line3 = new Line(triangle.P3, triangle.P1);

                if (line1.Length <= MaxEdgeLength && line2.Length <= MaxEdgeLength && line3.Length <= MaxEdgeLength)
                {
                    continue;
                }

                removeTriangles.Add(triangle);
            }

            foreach (var obj in removeTriangles)
            {
                _triangles.Remove(obj);
            }
        }

        /// <summary>
        /// Splits break line segments until none is encroached, or until MaxSplitIteration passes
        /// have run. A segment is encroached when a point lies strictly inside the circle that has
        /// the segment as its diameter. Each split point joins the local point copy at once, so
        /// later segments in the same pass are tested against it too. Both lists are copied, so the
        /// caller's lists are not changed.
        /// </summary>
        private List<Vertex> GetBreakLinePoints(List<Line> segmentsBreakLines, List<Vertex> points)
        {
            points = new List<Vertex>(points);
            segmentsBreakLines = new List<Line>(segmentsBreakLines);

            int splitCount = 0;

            int iterCount = 0;
            do
            {
                splitCount = 0;

                List<Line> newsegmentsBreakLines = new List<Line>();
                List<Line> removeSegmentsBreakLines = new List<Line>();
                // One pass splits each encroached segment once, into start–split and split–end;
                // the new halves are tested only in the next pass.
                foreach (var segLine in segmentsBreakLines)
                {
                    Vertex encroachPnt = FindPointInCircle(segLine, points);

                    if (encroachPnt != null)
                    {
                        Vertex splitPnt = FindSplitPoint(segLine, encroachPnt);
                        points.Add(splitPnt);

                        Line sl1 = new Line(segLine.StartPoint, splitPnt);
                        Line sl2 = new Line(splitPnt, segLine.EndPoint);

                        newsegmentsBreakLines.Add(sl1);
                        newsegmentsBreakLines.Add(sl2);

                        removeSegmentsBreakLines.Add(segLine);

                        ++splitCount;
                    }
                }

                foreach (var obj in removeSegmentsBreakLines)
                {
                    segmentsBreakLines.Remove(obj);
                }

                foreach (var obj in newsegmentsBreakLines)
                {
                    segmentsBreakLines.Add(obj);
                }

                ++iterCount;
            } while (splitCount > 0 && iterCount < MaxSplitIteration);

            //обрабатываем линии разлома получение новых точек 
            List<Vertex> result = new List<Vertex>();
            foreach (var seg in segmentsBreakLines)
            {
                result.Add(seg.StartPoint);
                result.Add(seg.EndPoint);
            }

            return result;
        }

        //разделить линию по точке
        private Vertex FindSplitPoint(Line lineSeg, Vertex encroachPt)
        {
            //length/2 
            double lengthLine = lineSeg.Length / 2;
            //проекцию точки на линию 
            Vertex proj = lineSeg.Project(encroachPt);
            //расстояние от проекции точки до нарушающей точки + 20%
            if ((proj.GetDistance(encroachPt) * 2) * 0.8 > lengthLine)
            {
                // Uses the midpoint when 1.6 times the encroacher's distance from the line exceeds
                // half the segment length, otherwise the projection. Example: a 10-long segment
                // has half-length 5; an encroacher 2 away gives 3.2, so the projection is used,
                // while one 4 away gives 6.4, so the centre is used.
                return lineSeg.Center;
            }

            //новую точку - оно же значение параметра split. Лучше добавлять в список точек сразу – это быстрее и правильнее (добавление сразу к списку точек в двумерном пространстве точек TIN суть определение высоты – определение высоты по линии ограничения рельефа)
            return proj;
        }

        // ищем точку в окружности которую создает (начало и конец линии + половина длины линии)
        // до тех пор пока такие точки  есть в списке
        private Vertex FindPointInCircle(Line segLine, List<Vertex> points)
        {
            // The test is in 2D: heights are dropped, the circle is centred at the segment
            // midpoint with radius half the segment length, and a point counts only when strictly
            // inside.
            Vertex startPnt = segLine.StartPoint.To2D();
            Vertex endPnt = segLine.EndPoint.To2D();
            // 0.5 длины линии.  Вычисляем центр окружности
            Vertex middleLine = (startPnt + endPnt) / 2;
            //радиус = центр полилинии - середина полилинии
            double r = startPnt.GetDistance(middleLine);
            double rSq = r * r;
            // Of the points inside, the one nearest the midpoint is returned, skipping points
            // equal to either endpoint at two decimals; null means the segment is not encroached.
            List<Vertex> pointInCircle = new List<Vertex>();
            foreach (Vertex pnt in points)
            {
                // если сумма координат х, у меньше радиуса - то точка лежит внури круга
                // добавляем в список
                if ((pnt.X - middleLine.X) * (pnt.X - middleLine.X) + (pnt.Y - middleLine.Y) * (pnt.Y - middleLine.Y) >=
                    rSq)
                {
                    continue;
                }

                pointInCircle.Add(pnt);
            }

            // ищем ближайшую точку из найденных
            Vertex minLengthPnt = null;
            double minLength = double.MaxValue;
            foreach (Vertex pnt in pointInCircle)
            {
                // обязательно исилючаем сами точки линии!
                if (pnt.Equals2D(startPnt, 2) || pnt.Equals2D(endPnt, 2))
                {
                    continue;
                }

                double currentLength = middleLine.GetDistance(pnt);
                if (minLengthPnt == null || currentLength < minLength)
                {
                    minLengthPnt = pnt;
                    minLength = currentLength;
                }
            }

            return minLengthPnt;
        }

        /// <summary>
        /// A triangle is hidden when its three vertices and centroid are all inside some hide
        /// polygon. It is kept anyway when the same four points are all inside some show polygon.
        /// Show polygons therefore only restore triangles within hide areas and never add any.
        /// </summary>
        private void ApplyHiddenAndShowPolygons()
        {
            List<Triangle> areaTriangles = new List<Triangle>();

            // удаляем все треугольники что внутри контура скрытия
            foreach (var polygon in _hidePolygons)
            {
                foreach (var triangle in _triangles)
                {
                    Vertex center = (triangle.P1 + triangle.P2 + triangle.P3) / 3;

                    if (polygon.IsPointInside(triangle.P1) && polygon.IsPointInside(triangle.P2) &&
                        polygon.IsPointInside(triangle.P3) && polygon.IsPointInside(center))
                    {
                        areaTriangles.Add(triangle);
                    }
                }
            }

            //  возращаем треугольники что внутри контура показа
            List<Triangle> showTriangles = new List<Triangle>();
            foreach (var polygon in _showPolygons)
            {
                foreach (var triangle in areaTriangles)
                {
                    Vertex center = (triangle.P1 + triangle.P2 + triangle.P3) / 3;

                    if (polygon.IsPointInside(triangle.P1) && polygon.IsPointInside(triangle.P2) &&
                        polygon.IsPointInside(triangle.P3) && polygon.IsPointInside(center))
                    {
                        showTriangles.Add(triangle);
                    }
                }
            }

            foreach (var triangle in areaTriangles)
            {
                // areaTriangles can hold a triangle once per hide polygon containing it; removing
                // a triangle a second time finds nothing and changes nothing.
                if (showTriangles.Contains(triangle))
                {
                    continue;
                }

                _triangles.Remove(triangle);
            }
        }

        /// <summary>
        /// Each outer polygon in turn removes every triangle not wholly inside it (all vertices and
        /// Center). With several outer polygons, only triangles inside all of them remain.
        /// </summary>
        private void ApplyOuterPolygons()
        {
            foreach (var pg in _outerPolygons)
            {
                List<Triangle> hideImplTriangles = new List<Triangle>();

                for (int i = 0; i < _triangles.Count; i++)
                {
                    Triangle triangle = _triangles[i];

                    // не удаляем только те треугольники что строгие внутри дирихле
                    if (pg.IsPointInside(triangle.P1) && pg.IsPointInside(triangle.P2) &&
                        pg.IsPointInside(triangle.P3) && pg.IsPointInside(triangle.Center))
                    {
                        continue;
                    }

                    hideImplTriangles.Add(triangle);
                }

                foreach (var obj in hideImplTriangles)
                {
                    _triangles.Remove(obj);
                }
            }
        }

        /// <summary>
        /// Проверяет есть ли в списке линия с теми же коордитатами что и в searchLine
        /// </summary>
        private bool ContainsLine(Line searchLine, List<Line> lines)
        {
            foreach (Line line in lines)
            {
                if (line.Compare2d(searchLine, 2))
                {
                    return true;
                }
            }

            return false;
        }

        // строим список ребер по треугольникам
        private void BuildEdges(List<Triangle> triangles)
        {
            // Each triangle contributes its three sides. When FindEdge matches an existing edge,
            // the triangle is appended to that edge instead of creating a new one, so an edge's
            // Triangles count shows how many triangles share it; SwapEdge requires two. Each
            // lookup is a linear scan, so building grows quadratically with the number of edges.
            _edges = new List<SurfaceEdge>();

            foreach (var triangle in triangles)
            {
                SurfaceEdge edge = FindEdge(triangle.P1, triangle.P2, _edges);
                if (edge == null)
                {
                    edge = new SurfaceEdge(triangle.P1, triangle.P2);
                    _edges.Add(edge);
                }

                edge.Triangles.Add(triangle);

                edge = FindEdge(triangle.P2, triangle.P3, _edges);
                if (edge == null)
                {
                    edge = new SurfaceEdge(triangle.P2, triangle.P3);
                    _edges.Add(edge);
                }

                edge.Triangles.Add(triangle);

                edge = FindEdge(triangle.P3, triangle.P1, _edges);
                if (edge == null)
                {
                    edge = new SurfaceEdge(triangle.P3, triangle.P1);
                    _edges.Add(edge);
                }

                edge.Triangles.Add(triangle);
            }
        }

        // перебрасываем ребро, общее для двух треугольников
        private void SwapByInternalEdge(SurfaceEdge edge)
        {
            // Replaces the shared diagonal by the line between the two opposite vertices. The
            // triangles become (opposite1, opposite2, old Point1) and (opposite1, opposite2, old
            // Point2). Triangle objects keep their identity but receive new Vertex copies.
            if (edge.Triangles.Count != 2)
            {
                throw new Exception("Can't swap edge");
            }

            Vertex swapPnt1 = null;
            Vertex swapPnt2 = null;
            GetSwapEdgePoints(edge, out swapPnt1, out swapPnt2);

            Triangle triangle1 = edge.Triangles[0];
            Triangle triangle2 = edge.Triangles[1];

            // edge.Point1 and edge.Point2 are read here before being replaced below, so these
            // assignments must come first.
            triangle1.P1 = new Vertex(swapPnt1);
            triangle1.P2 = new Vertex(swapPnt2);
            triangle1.P3 = new Vertex(edge.Point1);

            triangle2.P1 = new Vertex(swapPnt1);
            triangle2.P2 = new Vertex(swapPnt2);
            triangle2.P3 = new Vertex(edge.Point2);

            edge.Point1 = swapPnt1;
            edge.Point2 = swapPnt2;
        }

        // ищем вершины треугольников, не лежащие на ребре
        private void GetSwapEdgePoints(SurfaceEdge edge, out Vertex swapEdgePnt1, out Vertex swapEdgePnt2)
        {
            // For each triangle, takes a copy of the first vertex, in P1, P2, P3 order, that
            // matches neither edge end at two decimals. It throws if either triangle has no such
            // vertex at that precision.
            if (edge.Triangles.Count != 2)
            {
                throw new Exception("Невозможно получить ребро для переброски");
            }

            swapEdgePnt1 = null;
            swapEdgePnt2 = null;

            Triangle triangle1 = edge.Triangles[0];

            if (!triangle1.P1.Equals2D(edge.Point1, 2) && !triangle1.P1.Equals2D(edge.Point2, 2))
            {
                swapEdgePnt1 = new Vertex(triangle1.P1);
            }
            else if (!triangle1.P2.Equals2D(edge.Point1, 2) && !triangle1.P2.Equals2D(edge.Point2, 2))
            {
                swapEdgePnt1 = new Vertex(triangle1.P2);
            }
            else if (!triangle1.P3.Equals2D(edge.Point1, 2) && !triangle1.P3.Equals2D(edge.Point2, 2))
            {
                swapEdgePnt1 = new Vertex(triangle1.P3);
            }

            Triangle triangle2 = edge.Triangles[1];

            if (!triangle2.P1.Equals2D(edge.Point1, 2) && !triangle2.P1.Equals2D(edge.Point2, 2))
            {
                swapEdgePnt2 = new Vertex(triangle2.P1);
            }
            else if (!triangle2.P2.Equals2D(edge.Point1, 2) && !triangle2.P2.Equals2D(edge.Point2, 2))
            {
                swapEdgePnt2 = new Vertex(triangle2.P2);
            }
            else if (!triangle2.P3.Equals2D(edge.Point1, 2) && !triangle2.P3.Equals2D(edge.Point2, 2))
            {
                swapEdgePnt2 = new Vertex(triangle2.P3);
            }

            if (swapEdgePnt1 == null || swapEdgePnt2 == null)
            {
                throw new Exception("Невозможно получить ребро для переброски");
            }
        }

        private SurfaceEdge FindEdge(Vertex p1, Vertex p2, List<SurfaceEdge> edges)
        {
            // Linear search returning the first stored edge that SurfaceEdge.Compare2d accepts
            // against a temporary edge built from p1 and p2; returns null if none matches.
            SurfaceEdge searchEdge = new SurfaceEdge(p1, p2);

            foreach (var edge in edges)
            {
                if (edge.Compare2d(searchEdge))
                {
                    return edge;
                }
            }

            return null;
        }

        // центр и квадрат радиуса описанной окружности треугольника
        private bool Circum(double x1, double y1, double x2, double y2, double x3, double y3, ref double xc,
            ref double yc, ref double rSq)
        {
            // Finds the circumcentre where two side bisectors cross, using slopes m = -(dx/dy). A
            // horizontal side has a vertical bisector, so that branch takes xc from the side's
            // midpoint X. double.Epsilon is the smallest positive double, so these tests in effect
            // need exactly equal values. Example: (0,0), (2,0), (0,2) takes the y1 = y2 branch: m2
            // = 1, mx2 = my2 = 1, xc = 1, yc = 1, rSq = 2.
            bool result = true;
            double m1, m2, mx1, mx2, my1, my2;

            // All three Y values equal means collinear points on a horizontal line. The maximal
            // radius makes Build's strict inside test true for practically every later point, so
            // such a triangle is removed on the next insertion.
            if (Math.Abs(y1 - y2) < double.Epsilon && Math.Abs(y2 - y3) < double.Epsilon)
            {
                result = false;
                xc = x1;
                yc = y1;
                rSq = double.MaxValue;
            }
            else if (Math.Abs(y2 - y1) < double.Epsilon)
            {
                m2 = -(x3 - x2) / (y3 - y2);
                mx2 = (x2 + x3) / 2.0;
                my2 = (y2 + y3) / 2.0;
                xc = (x2 + x1) / 2.0;
                yc = m2 * (xc - mx2) + my2;
            }
            else if (Math.Abs(y3 - y2) < double.Epsilon)
            {
                m1 = -(x2 - x1) / (y2 - y1);
                mx1 = (x1 + x2) / 2.0;
                my1 = (y1 + y2) / 2.0;
                xc = (x3 + x2) / 2.0;
                yc = m1 * (xc - mx1) + my1;
            }
            else
            {
                m1 = -(x2 - x1) / (y2 - y1);
                m2 = -(x3 - x2) / (y3 - y2);

                // Equal slopes on both sides also mean collinear points and take the same
                // fallback.
                if (Math.Abs(m1 - m2) < double.Epsilon)
                {
                    result = false;
                    xc = x1;
                    yc = y1;
                    rSq = double.MaxValue;
                }
                else
                {
                    mx1 = (x1 + x2) / 2.0;
                    mx2 = (x2 + x3) / 2.0;
                    my1 = (y1 + y2) / 2.0;
                    my2 = (y2 + y3) / 2.0;
                    xc = (m1 * mx1 - m2 * mx2 + my2 - my1) / (m1 - m2);
                    yc = m1 * (xc - mx1) + my1;
                }
            }

            // rSq receives the squared distance from the centre to vertex 2; callers compare it with
            // squared distances. Collinear points keep double.MaxValue.
            if (result)
            {
                double dx = x2 - xc;
                double dy = y2 - yc;
                rSq = dx * dx + dy * dy;
            }

            return result;
        }

        /// <summary>
        /// True if any listed point equals point in X and Y at two decimals; heights are ignored.
        /// </summary>
        private bool ContainsPoint(Vertex point, List<Vertex> points)
        {
            foreach (Vertex pnt in points)
            {
                if (pnt.Equals2D(point, 2))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
