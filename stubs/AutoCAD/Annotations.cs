// Stand-in for the CAD annotations (Autodesk.AutoCAD.DatabaseServices and .Internal): texts,
// rotated dimensions, multileaders and their styles, and the annotation scales an object is shown
// at. The stand-in has no fonts, so a text is measured as the point it stands on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AttachmentPoint
    {
        TopLeft = 1,
        MiddleCenter = 5,
    }

    public enum ContentType
    {
        NoneContent,
        MTextContent,
    }

    public enum TextAttachmentType
    {
        AttachmentMiddleOfTop,
    }

    public enum LeaderDirectionType
    {
        LeftLeader,
        RightLeader,
        TopLeader,
        BottomLeader,
    }

    public class MText : Entity
    {
        [JsonProperty("Direction")]
        private Vector3d direction = Vector3d.XAxis;

        [JsonProperty("Attachment")]
        private AttachmentPoint attachment = AttachmentPoint.TopLeft;

        [JsonProperty]
        public string Contents { get; set; }

        [JsonProperty]
        public ObjectId TextStyleId { get; set; }

        [JsonProperty]
        public double TextHeight { get; set; }

        [JsonProperty]
        public Point3d Location { get; set; }

        /// <summary>
        /// Without fonts the text has no size, so the location stays where it is.
        /// </summary>
        public void SetAttachmentMovingLocation(AttachmentPoint value)
        {
            attachment = value;
        }

        public override void TransformBy(Matrix3d transform)
        {
            // TextHeight is left unchanged in this stub; in AutoCAD, TransformBy with a scaling
            // matrix also scales an MText's text height.
            Location = Location.TransformBy(transform);
            direction = transform * direction;
        }

        internal override IEnumerable<Point3d> Points()
        {
            return new[] { Location };
        }

        internal override IEnumerable<ObjectId> References()
        {
            return base.References().Append(TextStyleId);
        }
    }

    public class DBText : Entity
    {
        [JsonProperty("Direction")]
        private Vector3d direction = Vector3d.XAxis;

        [JsonProperty]
        public string TextString { get; set; }

        [JsonProperty]
        public ObjectId TextStyleId { get; set; }

        [JsonProperty]
        public double Height { get; set; }

        [JsonProperty]
        public Vector3d Normal { get; set; } = new Vector3d(0, 0, 1);

        [JsonProperty]
        public Point3d Position { get; set; }

        public override void TransformBy(Matrix3d transform)
        {
            // Height is left unchanged in this stub; in AutoCAD, a scaling transform also scales a
            // DBText's height.
            Position = Position.TransformBy(transform);
            Normal = transform * Normal;
            direction = transform * direction;
        }

        internal override IEnumerable<Point3d> Points()
        {
            return new[] { Position };
        }

        internal override IEnumerable<ObjectId> References()
        {
            return base.References().Append(TextStyleId);
        }
    }

    /// <summary>
    /// A linear dimension measured along the direction at Rotation radians from the x axis of the
    /// plane whose normal is Normal.
    /// </summary>
    public class RotatedDimension : Entity
    {
        [JsonProperty("Measurement")]
        private double measurement;

        [JsonProperty("Text")]
        private string text;

        [JsonProperty]
        public double Rotation { get; set; }

        [JsonProperty]
        public Point3d XLine1Point { get; set; }

        [JsonProperty]
        public Point3d XLine2Point { get; set; }

        [JsonProperty]
        public Point3d DimLinePoint { get; set; }

        [JsonProperty]
        public Vector3d Normal { get; set; } = new Vector3d(0, 0, 1);

        [JsonProperty]
        public ObjectId TextStyleId { get; set; }

        [JsonProperty]
        public ObjectId DimensionStyle { get; set; }

        [JsonProperty]
        public double Dimasz { get; set; }

        [JsonProperty]
        public double Dimscale { get; set; }

        [JsonProperty]
        public string DimensionText { get; set; }

        /// <summary>
        /// Measures the distance between the two extension line points along the dimension's
        /// direction and writes it where the text holds &lt;&gt;.
        /// </summary>
        public void RecomputeDimensionBlock(bool updateBlock)
        {
            // updateBlock is ignored and no dimension block is built, whereas in AutoCAD passing
            // true regenerates the dimension's block. The measurement is also written in full
            // invariant precision rather than rounded by a dimension style.
            measurement = Math.Abs((XLine2Point - XLine1Point).DotProduct(Direction()));
            text = (DimensionText ?? "<>").Replace("<>", measurement.ToString(CultureInfo.InvariantCulture));
        }

        public override void TransformBy(Matrix3d transform)
        {
            var direction = transform * Direction();
            XLine1Point = XLine1Point.TransformBy(transform);
            XLine2Point = XLine2Point.TransformBy(transform);
            DimLinePoint = DimLinePoint.TransformBy(transform);
            Normal = transform * Normal;
            var x = Normal.PlaneXAxis();
            Rotation = Math.Atan2(direction.DotProduct(Normal.CrossProduct(x) / Normal.Length), direction.DotProduct(x));
        }

        internal override IEnumerable<Point3d> Points()
        {
            return new[] { XLine1Point, XLine2Point, DimLinePoint };
        }

        internal override IEnumerable<ObjectId> References()
        {
            return base.References().Append(TextStyleId).Append(DimensionStyle);
        }

        private Vector3d Direction()
        {
            var x = Normal.PlaneXAxis();
            var y = Normal.CrossProduct(x) / Normal.Length;
            return x.MultiplyBy(Math.Cos(Rotation)).Add(y.MultiplyBy(Math.Sin(Rotation)));
        }
    }

    /// <summary>
    /// A multileader: leaders, each with its dogleg direction, made of leader lines that run
    /// through their vertices; the text goes with the leaders and is not measured.
    /// </summary>
    public class MLeader : Entity
    {
        [JsonProperty("Doglegs")]
        private List<Vector3d> doglegs = new List<Vector3d>();

        [JsonProperty("LineLeaders")]
        private List<int> lineLeaders = new List<int>();

        [JsonProperty("Lines")]
        private List<List<Point3d>> lines = new List<List<Point3d>>();

        [JsonProperty("TextAttachments")]
        private Dictionary<LeaderDirectionType, TextAttachmentType> textAttachments = new Dictionary<LeaderDirectionType, TextAttachmentType>();

        [JsonProperty("MText")]
        private MText mtext;

        [JsonProperty]
        public ContentType ContentType { get; set; }

        [JsonProperty]
        public Color TextColor { get; set; }

        [JsonProperty]
        public double TextHeight { get; set; }

        [JsonProperty]
        public double ArrowSize { get; set; }

        [JsonProperty]
        public double DoglegLength { get; set; }

        [JsonProperty]
        public ObjectId ArrowSymbolId { get; set; }

        [JsonProperty]
        public ObjectId MLeaderStyle { get; set; }

        [JsonProperty]
        public ObjectId TextStyleId { get; set; }

        /// <summary>
        /// The leader keeps a copy of the text it is given.
        /// </summary>
        public MText MText
        {
            get => mtext;
            set => mtext = (MText)value.Clone();
        }

        public int AddLeader()
        {
            doglegs.Add(Vector3d.XAxis);
            return doglegs.Count - 1;
        }

        public int AddLeaderLine(int leaderIndex)
        {
            lineLeaders.Add(leaderIndex);
            lines.Add(new List<Point3d>());
            return lines.Count - 1;
        }

        public int GetLeaderIndex(int leaderLineIndex)
        {
            return lineLeaders[leaderLineIndex];
        }

        public void AddFirstVertex(int leaderLineIndex, Point3d point)
        {
            lines[leaderLineIndex].Insert(0, point);
        }

        public void AddLastVertex(int leaderLineIndex, Point3d point)
        {
            lines[leaderLineIndex].Add(point);
        }

        public Point3d GetFirstVertex(int leaderLineIndex)
        {
            return lines[leaderLineIndex][0];
        }

        public Point3d GetLastVertex(int leaderLineIndex)
        {
            return lines[leaderLineIndex][lines[leaderLineIndex].Count - 1];
        }

        public void SetFirstVertex(int leaderLineIndex, Point3d point)
        {
            lines[leaderLineIndex][0] = point;
        }

        public void SetLastVertex(int leaderLineIndex, Point3d point)
        {
            lines[leaderLineIndex][lines[leaderLineIndex].Count - 1] = point;
        }

        public void SetDogleg(int leaderIndex, Vector3d vector)
        {
            doglegs[leaderIndex] = vector;
        }

        public void SetTextAttachmentType(TextAttachmentType type, LeaderDirectionType leaderDirection)
        {
            textAttachments[leaderDirection] = type;
        }

        public override void TransformBy(Matrix3d transform)
        {
            lines = lines.Select(l => l.Select(p => p.TransformBy(transform)).ToList()).ToList();
            doglegs = doglegs.Select(v => transform * v).ToList();
            mtext?.TransformBy(transform);
        }

        internal override IEnumerable<Point3d> Points()
        {
            return lines.SelectMany(l => l);
        }

        internal override IEnumerable<ObjectId> References()
        {
            return base.References().Append(ArrowSymbolId).Append(MLeaderStyle).Append(TextStyleId);
        }
    }

    public class MLeaderStyle : DBObject
    {
        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public ObjectId TextStyleId { get; set; }
    }

    /// <summary>
    /// Holds the collections of contexts objects can be shown in; a drawing has the annotation
    /// scales, of which 1:1 is current.
    /// </summary>
    public class ObjectContextManager
    {
        private readonly Dictionary<string, ObjectContextCollection> collections = new Dictionary<string, ObjectContextCollection>
        {
            ["ACDB_ANNOTATIONSCALES"] = new ObjectContextCollection(new ObjectContext("1:1")),
        };

        /// <summary>
        /// Null for a name the drawing has no collection for.
        /// </summary>
        public ObjectContextCollection GetContextCollection(string collectionName)
        {
            return collections.TryGetValue(collectionName, out var collection) ? collection : null;
        }
    }

    public class ObjectContextCollection
    {
        internal ObjectContextCollection(ObjectContext current)
        {
            CurrentContext = current;
        }

        public ObjectContext CurrentContext { get; }
    }

    public class ObjectContext
    {
        internal ObjectContext(string name)
        {
            Name = name;
        }

        internal string Name { get; }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    using Autodesk.AutoCAD.DatabaseServices;

    public static class ObjectContexts
    {
        /// <summary>
        /// Shows the object in the context as well, once.
        /// </summary>
        public static void AddContext(DBObject obj, ObjectContext context)
        {
            obj.contexts ??= new List<string>();
            if (!obj.contexts.Contains(context.Name))
            {
                obj.contexts.Add(context.Name);
            }
        }
    }
}
