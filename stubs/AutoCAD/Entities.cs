// Stand-in for the CAD entities (Autodesk.AutoCAD.DatabaseServices): the drawn objects the
// plug-in makes, each with its real geometry, moved and turned by a matrix and measured by the
// box around it.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Poly3dType
    {
        SimplePoly,
    }

    public abstract class Entity : DBObject
    {
        [JsonProperty("Linetype")]
        private string linetype = "ByLayer";

        [JsonProperty(Order = -2)]
        public ObjectId LayerId { get; set; }

        [JsonProperty]
        public Color Color { get; set; } = Color.ByLayer;

        [JsonProperty]
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;

        /// <summary>
        /// The layer's name; setting a name the drawing has no layer for throws.
        /// </summary>
        public string Layer
        {
            get => Drawing.Get<LayerTableRecord>(LayerId)?.Name;
            set => LayerId = Drawing.Get<LayerTable>(Drawing.LayerTableId)[value];
        }

        /// <summary>
        /// Setting a linetype the drawing has not loaded throws.
        /// </summary>
        public string Linetype
        {
            get => linetype;
            set => linetype = Drawing.Get<LinetypeTableRecord>(Drawing.Get<LinetypeTable>(Drawing.LinetypeTableId)[value]).Name;
        }

        /// <summary>
        /// Throws when the entity has no geometry to measure.
        /// </summary>
        public Extents3d GeometricExtents => Extents3d.Of(Points()) ?? throw new Runtime.Exception("eInvalidExtents");

        /// <summary>
        /// An entity outside any drawing looks its names up in the current document's drawing.
        /// </summary>
        private Database Drawing => database ?? Database.Working;

        public abstract void TransformBy(Matrix3d transform);

        public void SetDatabaseDefaults(Database database)
        {
            LayerId = database.Clayer;
            Color = Color.ByLayer;
            linetype = "ByLayer";
            LineWeight = LineWeight.ByLayer;
        }

        /// <summary>
        /// The points in world coordinates whose box is the entity's extents.
        /// </summary>
        internal abstract IEnumerable<Point3d> Points();

        internal override IEnumerable<ObjectId> References()
        {
            var linetypes = database.Get<LinetypeTable>(database.LinetypeTableId);
            return new[] { LayerId, linetypes.Has(linetype) ? linetypes[linetype] : ObjectId.Null };
        }
    }

    /// <summary>
    /// A flat polyline: its vertices are 2d points in its own plane, which the plane matrix
    /// carries into the world. Extents are taken over the vertices; arcs and widths are kept but
    /// not measured.
    /// </summary>
    public class Polyline : Entity
    {
        [JsonProperty("Vertices")]
        private List<Vertex> vertices = new List<Vertex>();

        [JsonProperty("Plane")]
        private Matrix3d plane = Matrix3d.Identity;

        [JsonProperty]
        public bool Closed { get; set; }

        public int NumberOfVertices => vertices.Count;

        /// <summary>
        /// The width of every segment; setting it gives each vertex that width at both ends.
        /// </summary>
        public double ConstantWidth
        {
            get => vertices.Count == 0 ? 0 : vertices[0].StartWidth;
            set => vertices.ForEach(v => v.StartWidth = v.EndWidth = value);
        }

        public void AddVertexAt(int index, Point2d point, double bulge, double startWidth, double endWidth)
        {
            vertices.Insert(index, new Vertex { X = point.X, Y = point.Y, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }

        public void RemoveVertexAt(int index)
        {
            vertices.RemoveAt(index);
        }

        /// <summary>
        /// The vertex in world coordinates.
        /// </summary>
        public Point3d GetPoint3dAt(int index)
        {
            return new Point3d(vertices[index].X, vertices[index].Y, 0).TransformBy(plane);
        }

        public override void TransformBy(Matrix3d transform)
        {
            plane = Matrix3d.Multiply(transform, plane);
        }

        internal override IEnumerable<Point3d> Points()
        {
            return vertices.Select(v => new Point3d(v.X, v.Y, 0).TransformBy(plane));
        }

        private class Vertex
        {
            public double X { get; set; }
            public double Y { get; set; }
            public double Bulge { get; set; }
            public double StartWidth { get; set; }
            public double EndWidth { get; set; }
        }
    }

    public class Polyline3d : Entity
    {
        [JsonProperty("Type")]
        private Poly3dType type;

        [JsonProperty("Closed")]
        private bool closed;

        [JsonProperty("Vertices")]
        private List<Point3d> vertices = new List<Point3d>();

        private Polyline3d()
        {
        }

        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
        {
            this.type = type;
            this.vertices = vertices.ToList();
            this.closed = closed;
        }

        public bool Closed => closed;

        public double StartParam => 0;

        /// <summary>
        /// Each vertex lies at a whole parameter; a closed polyline ends back at its first vertex.
        /// </summary>
        public double EndParam => closed ? vertices.Count : vertices.Count - 1;

        /// <summary>
        /// The point that far along the segments, a whole parameter giving a vertex.
        /// </summary>
        public Point3d GetPointAtParameter(double value)
        {
            var index = (int)System.Math.Floor(value);
            var start = vertices[index % vertices.Count];
            if (index == value)
            {
                return start;
            }

            var end = vertices[(index + 1) % vertices.Count];
            return start + (end - start).MultiplyBy(value - index);
        }

        public override void TransformBy(Matrix3d transform)
        {
            vertices = vertices.Select(p => p.TransformBy(transform)).ToList();
        }

        internal override IEnumerable<Point3d> Points()
        {
            return vertices;
        }
    }

    public class Line : Entity
    {
        [JsonProperty("StartPoint")]
        private Point3d start;

        [JsonProperty("EndPoint")]
        private Point3d end;

        private Line()
        {
        }

        public Line(Point3d pointer1, Point3d pointer2)
        {
            start = pointer1;
            end = pointer2;
        }

        public override void TransformBy(Matrix3d transform)
        {
            start = start.TransformBy(transform);
            end = end.TransformBy(transform);
        }

        internal override IEnumerable<Point3d> Points()
        {
            return new[] { start, end };
        }
    }

    /// <summary>
    /// A solid kept as the corners of its faces; a new solid has none until a shape is made.
    /// </summary>
    public class Solid3d : Entity
    {
        [JsonProperty("Corners")]
        private List<Point3d> corners = new List<Point3d>();

        /// <summary>
        /// A box centred on the origin.
        /// </summary>
        public void CreateBox(double xLen, double yLen, double zLen)
        {
            corners = new List<Point3d>();
            foreach (var x in new[] { -xLen / 2, xLen / 2 })
            {
                foreach (var y in new[] { -yLen / 2, yLen / 2 })
                {
                    foreach (var z in new[] { -zLen / 2, zLen / 2 })
                    {
                        corners.Add(new Point3d(x, y, z));
                    }
                }
            }
        }

        /// <summary>
        /// The box centred on the origin cut in half along the diagonal plane that runs from its
        /// top edge at -x down to its bottom edge at +x, leaving the upright face at -x.
        /// </summary>
        public void CreateWedge(double xLen, double yLen, double zLen)
        {
            CreateBox(xLen, yLen, zLen);
            corners.RemoveAll(p => p.X > 0 && p.Z > 0);
        }

        public override void TransformBy(Matrix3d transform)
        {
            corners = corners.Select(p => p.TransformBy(transform)).ToList();
        }

        internal override IEnumerable<Point3d> Points()
        {
            return corners;
        }
    }

    public class Face : Entity
    {
        [JsonProperty("Corners")]
        private Point3d[] corners;

        [JsonProperty("EdgesVisible")]
        private bool[] edgesVisible;

        private Face()
        {
        }

        public Face(Point3d pointer1, Point3d pointer2, Point3d pointer3, Point3d pointer4, bool edge1Visibility, bool edge2Visibility, bool edge3Visibility, bool edge4Visibility)
        {
            corners = new[] { pointer1, pointer2, pointer3, pointer4 };
            edgesVisible = new[] { edge1Visibility, edge2Visibility, edge3Visibility, edge4Visibility };
        }

        /// <summary>
        /// A corner, 0 to 3; a three-sided face repeats its last corner.
        /// </summary>
        public Point3d GetVertexAt(short index)
        {
            return corners[index];
        }

        public override void TransformBy(Matrix3d transform)
        {
            corners = corners.Select(p => p.TransformBy(transform)).ToArray();
        }

        internal override IEnumerable<Point3d> Points()
        {
            return corners;
        }
    }

    /// <summary>
    /// An insert of a block definition: the block's entities carried by the insert's matrix.
    /// </summary>
    public class BlockReference : Entity
    {
        [JsonProperty("Block", Order = -2)]
        private ObjectId block;

        [JsonProperty("Transform")]
        private Matrix3d transform;

        private BlockReference()
        {
        }

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            block = blockTableRecord;
            transform = Matrix3d.Displacement(position - new Point3d());
        }

        [JsonProperty("Scale")]
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);

        public Point3d Position => new Point3d().TransformBy(transform);

        public ObjectId BlockTableRecord => block;

        /// <summary>
        /// The name of the block definition.
        /// </summary>
        public string Name => (database ?? Database.Working).Get<BlockTableRecord>(block).Name;

        /// <summary>
        /// The radians the insert is turned by about Z: the direction its x axis points in plan.
        /// </summary>
        public double Rotation
        {
            get
            {
                var x = transform * Vector3d.XAxis;
                return System.Math.Atan2(x.Y, x.X);
            }
        }

        /// <summary>
        /// Carries the block's own coordinates into the drawing; the scale is not part of it.
        /// </summary>
        public Matrix3d BlockTransform => transform;

        public override void TransformBy(Matrix3d transform)
        {
            this.transform = Matrix3d.Multiply(transform, this.transform);
        }

        internal override IEnumerable<Point3d> Points()
        {
            var drawing = database ?? Database.Working;
            var definition = drawing.Get<BlockTableRecord>(block);
            return definition.Cast<ObjectId>()
                .SelectMany(id => drawing.Get<Entity>(id).Points())
                .Select(p => new Point3d(p.X * ScaleFactors.X, p.Y * ScaleFactors.Y, p.Z * ScaleFactors.Z).TransformBy(transform));
        }

        internal override IEnumerable<ObjectId> References()
        {
            return base.References().Append(block);
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class MeshFaceterData
    {
    }

    /// <summary>
    /// A mesh as vertices and faces; each face is its vertex count followed by that many indices
    /// into the vertices.
    /// </summary>
    public class MeshDataCollection
    {
        internal MeshDataCollection(Point3dCollection vertexArray, Int32Collection faceArray)
        {
            VertexArray = vertexArray;
            FaceArray = faceArray;
        }

        public Point3dCollection VertexArray { get; }

        public Int32Collection FaceArray { get; }
    }

    public static class SubDMesh
    {
        /// <summary>
        /// The faces of a solid as triangles, each turned so that its normal points out of the
        /// solid. The stand-in's solids are boxes and wedges, which are convex, so a face is every
        /// triangle of corners that has all the others on its inner side.
        /// </summary>
        public static MeshDataCollection GetObjectMesh(Entity entity, MeshFaceterData faceterData)
        {
            var corners = entity.Points().ToList();
            var centre = new Point3d(corners.Average(p => p.X), corners.Average(p => p.Y), corners.Average(p => p.Z));
            var faces = new Int32Collection();
            for (var i = 0; i < corners.Count; i++)
            {
                for (var j = i + 1; j < corners.Count; j++)
                {
                    for (var k = j + 1; k < corners.Count; k++)
                    {
                        var normal = (corners[j] - corners[i]).CrossProduct(corners[k] - corners[i]);
                        if (normal.Length < 1e-9)
                        {
                            continue;
                        }

                        var sides = corners.Select(p => (p - corners[i]).DotProduct(normal) / normal.Length).ToList();
                        var outward = (centre - corners[i]).DotProduct(normal) < 0;
                        if (sides.All(d => outward ? d < 1e-9 : d > -1e-9))
                        {
                            foreach (var index in outward ? new[] { 3, i, j, k } : new[] { 3, i, k, j })
                            {
                                faces.Add(index);
                            }
                        }
                    }
                }
            }

            return new MeshDataCollection(new Point3dCollection(corners.ToArray()), faces);
        }
    }

    public enum HatchPatternType
    {
        UserDefined,
        PreDefined,
        CustomDefined,
    }

    public enum HatchLoopTypes
    {
        Default = 0,
        External = 1,
        Outermost = 16,
    }

    /// <summary>
    /// A hatch filling the area its boundary entities enclose with a named pattern. Its extents
    /// are those of its boundaries; the pattern lines themselves are not worked out.
    /// </summary>
    public class Hatch : Entity
    {
        [JsonProperty("Loops")]
        private List<ObjectId[]> loops = new List<ObjectId[]>();

        [JsonProperty]
        public HatchPatternType PatternType { get; private set; }

        [JsonProperty]
        public string PatternName { get; private set; }

        [JsonProperty]
        public double PatternScale { get; set; } = 1;

        [JsonProperty]
        public bool Associative { get; set; }

        public int NumberOfLoops => loops.Count;

        public void SetHatchPattern(HatchPatternType patternType, string patternName)
        {
            PatternType = patternType;
            PatternName = patternName;
        }

        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjectIds)
        {
            loops.Add(dbObjectIds.ToArray());
        }

        public void EvaluateHatch(bool underestimateNumLines)
        {
        }

        /// <summary>
        /// The hatch follows its boundary entities, which move on their own.
        /// </summary>
        public override void TransformBy(Matrix3d transform)
        {
        }

        internal override IEnumerable<Point3d> Points()
        {
            var drawing = database ?? Database.Working;
            return loops.SelectMany(loop => loop).SelectMany(id => drawing.Get<Entity>(id).Points());
        }

        internal override IEnumerable<ObjectId> References()
        {
            return base.References().Concat(loops.SelectMany(loop => loop));
        }
    }
}
