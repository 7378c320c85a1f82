using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Geo.Geometry;
using NetTopologySuite.Geometries;
using Solar.Core;
using Triangle = Geo.Geometry.Triangle;

namespace SolarLayout.Builder
{
    /// <summary>
    /// The ground racks stand on: the 3D faces of the terrain layer, cut into triangles. Where
    /// the terrain has no face, the ground is flat at 0.
    /// </summary>
    public class TerrainSurface : ISurface
    {
        private readonly List<Triangle> _triangles;

        public TerrainSurface(List<Triangle> triangles)
        {
            _triangles = triangles;
        }

        public TerrainSurface(Database db, Transaction tr)
            : this(db.GetEntities<Face>(tr)
                .Where(f => f.Layer == LayersInformation.Instance.Terrain.Name)
                .Select(f => Enumerable.Range(0, 4).Select(i => f.GetVertexAt((short)i).ToNetTopo().ToGeoVertex()).ToList())
                .SelectMany(c => new[] { new Triangle(c[0], c[1], c[2]), new Triangle(c[0], c[2], c[3]) })
                .Where(t => t.Area > 0)
                .ToList())
        {
        }

        /// <summary>
        /// The rack's centre goes onto the ground at (x, y); the rotation is how far the ground
        /// rises over the rack's depth and over its length, its length running at angle degrees.
        /// </summary>
        public void GetRotationAndPosition(Rack rack, double x, double y, double angle, out Vertex position, out Vertex rotation)
        {
            position = new Vertex(x, y, GetElevation(x, y) ?? 0);
            var radians = angle * Math.PI / 180;
            var depth = rack.DepthProjectionHorz * (rack.IsEastWest ? 2 : 1);
            rotation = new Vertex(Rise(x, y, -Math.Sin(radians), Math.Cos(radians), depth / 2), Rise(x, y, Math.Cos(radians), Math.Sin(radians), rack.Length / 2));
        }

        public double? GetElevation(double x, double y)
        {
            var heights = new List<double>();
            foreach (var triangle in _triangles)
            {
                if (triangle.GetIntersectionWithLine(new Vertex(x, y, 0), new Vertex(0, 0, 1), out var hit))
                {
                    heights.Add(hit.Z);
                }
            }

            return heights.Count == 0 ? null : heights.Max();
        }

        public IEnumerable<Triangle> GetTriangles()
        {
            return _triangles;
        }

        public double GetMinZ()
        {
            return _triangles.Count == 0 ? 0 : _triangles.Min(t => Math.Min(t.P1.Z, Math.Min(t.P2.Z, t.P3.Z)));
        }

        public double GetMaxZ()
        {
            return _triangles.Count == 0 ? 0 : _triangles.Max(t => Math.Max(t.P1.Z, Math.Max(t.P2.Z, t.P3.Z)));
        }

        public ISurface Clone()
        {
            return new TerrainSurface(_triangles.Select(t => t.Clone()).ToList());
        }

        /// <summary>
        /// The ground every distanceToJump from the first coordinate to the second, both ends
        /// included. Where there is no terrain the ground is 0, or the lowest terrain height when
        /// setGroundToLowest is set.
        /// </summary>
        public LineString GetSurfaceAlongLine(Coordinate coord1, Coordinate coord2, double distanceToJump, bool setGroundToLowest)
        {
            var length = coord1.Distance(coord2);
            var steps = Math.Max(1, (int)Math.Ceiling(length / distanceToJump));
            var ground = setGroundToLowest ? GetMinZ() : 0;
            var coordinates = Enumerable.Range(0, steps + 1)
                .Select(i => length == 0 ? 0 : Math.Min(i * distanceToJump, length) / length)
                .Select(f => new Coordinate(coord1.X + (coord2.X - coord1.X) * f, coord1.Y + (coord2.Y - coord1.Y) * f))
                .Select(c => (Coordinate)new CoordinateZ(c.X, c.Y, GetElevation(c.X, c.Y) ?? ground))
                .ToArray();
            return new LineString(coordinates);
        }

        /// <summary>
        /// Degrees the ground rises from half the distance behind the point to half the distance
        /// ahead of it, in the direction (dx, dy).
        /// </summary>
        private double Rise(double x, double y, double dx, double dy, double half)
        {
            var behind = GetElevation(x - dx * half, y - dy * half) ?? 0;
            var ahead = GetElevation(x + dx * half, y + dy * half) ?? 0;
            return Math.Atan2(ahead - behind, 2 * half) * 180 / Math.PI;
        }
    }
}
