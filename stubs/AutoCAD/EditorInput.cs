// Stand-in for the CAD command line (Autodesk.AutoCAD.EditorInput). Nobody clicks here: each
// prompt reads its answer as a line of text, a point as x,y or x,y,z, an entity as its handle in
// hexadecimal, a keyword as its word. An empty line is Enter, and the end of the input cancels.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        None,
        OK,
        Cancel,
        Keyword,
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public bool AllowNone { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message)
            : base(message)
        {
        }

        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        private readonly List<(Type Type, bool ExactMatch)> allowed = new List<(Type, bool)>();
        private string rejectMessage;

        public PromptEntityOptions(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Words the user may answer instead of picking.
        /// </summary>
        public KeywordCollection Keywords { get; } = new KeywordCollection();

        public void SetRejectMessage(string message)
        {
            rejectMessage = message;
        }

        public void AddAllowedClass(Type type, bool exactMatch)
        {
            allowed.Add((type, exactMatch));
        }

        /// <summary>
        /// Null when the entity may be picked, else the message that turns it down.
        /// </summary>
        internal string Reject(Entity entity)
        {
            var ok = allowed.Count == 0 || allowed.Any(a => a.ExactMatch ? entity.GetType() == a.Type : a.Type.IsInstanceOfType(entity));
            return ok ? null : rejectMessage ?? "\nThe object is not allowed.";
        }
    }

    public class PromptNestedEntityOptions : PromptOptions
    {
        public PromptNestedEntityOptions(string message)
            : base(message)
        {
        }
    }

    public class KeywordCollection : Collection<string>
    {
        public string Default { get; set; }
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message)
            : base(message)
        {
        }

        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult)
        {
            Status = status;
            StringResult = stringResult;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value, string keyword = null)
            : base(status, keyword)
        {
            Value = value;
        }

        public Point3d Value { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId objectId, Point3d pickedPoint, string keyword)
            : base(status, keyword)
        {
            ObjectId = objectId;
            PickedPoint = pickedPoint;
        }

        public ObjectId ObjectId { get; }

        /// <summary>
        /// Nobody clicks here, so the entity is taken as picked at the centre of its extents.
        /// </summary>
        public Point3d PickedPoint { get; }
    }

    public class PromptNestedEntityResult : PromptEntityResult
    {
        private readonly ObjectId[] containers;

        internal PromptNestedEntityResult(PromptStatus status, ObjectId objectId, Point3d pickedPoint, ObjectId[] containers)
            : base(status, objectId, pickedPoint, null)
        {
            this.containers = containers;
        }

        /// <summary>
        /// The block references the entity is picked through, innermost first; none for an entity
        /// of model space.
        /// </summary>
        public ObjectId[] GetContainers()
        {
            return containers;
        }
    }

    public class Editor
    {
        private readonly Document document;
        private readonly TextReader input;
        private readonly TextWriter output;

        internal Editor(Document document, TextReader input, TextWriter output)
        {
            this.document = document;
            this.input = input;
            this.output = output;
        }

        public void WriteMessage(string message)
        {
            output.Write(message);
        }

        /// <summary>
        /// Points are given in world coordinates here, so the user's system is the world's.
        /// </summary>
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        /// <summary>
        /// Runs the jig once: its sampler reads the next answer, and the jig takes it.
        /// </summary>
        public PromptResult Drag(Jig jig)
        {
            var prompts = new JigPrompts(this);
            jig.Run(prompts);
            return prompts.Result;
        }

        /// <summary>
        /// Reads a point, or one of the keywords, as GetPoint and GetKeywords read them.
        /// </summary>
        internal PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            var point = new Point3d();
            string keyword = null;
            var message = options.Message + (options.Keywords.Count == 0 ? "" : " [" + string.Join("/", options.Keywords) + "]");
            var status = Ask(message, true, answer =>
            {
                keyword = options.Keywords.FirstOrDefault(k => k.Equals(answer, StringComparison.OrdinalIgnoreCase));
                if (keyword != null)
                {
                    return null;
                }

                var numbers = answer.Split(',').Select(n => double.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : (double?)null).ToList();
                if (numbers.Count < 2 || numbers.Count > 3 || numbers.Contains(null))
                {
                    return "\nThe point must be x,y or x,y,z.";
                }

                point = new Point3d(numbers[0].Value, numbers[1].Value, numbers.Count == 3 ? numbers[2].Value : 0);
                return null;
            });
            return new PromptPointResult(keyword != null && status == PromptStatus.OK ? PromptStatus.Keyword : status, point, keyword);
        }

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            Point3d point = default;
            var status = Ask(options.Message, options.AllowNone, answer =>
            {
                var numbers = answer.Split(',').Select(n => double.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : (double?)null).ToList();
                if (numbers.Count < 2 || numbers.Count > 3 || numbers.Contains(null))
                {
                    return "\nThe point must be x,y or x,y,z.";
                }

                point = new Point3d(numbers[0].Value, numbers[1].Value, numbers.Count == 3 ? numbers[2].Value : 0);
                return null;
            });
            return new PromptPointResult(status, point);
        }

        /// <summary>
        /// An answer that is one of the keywords, whatever its case, gives that keyword.
        /// </summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            var id = ObjectId.Null;
            var picked = new Point3d();
            string keyword = null;
            var status = Ask(options.Message, options.AllowNone, answer =>
            {
                keyword = options.Keywords.FirstOrDefault(k => k.Equals(answer, StringComparison.OrdinalIgnoreCase));
                if (keyword != null)
                {
                    return null;
                }

                var entity = long.TryParse(answer, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var handle)
                    ? document.Database.Find(new ObjectId(handle)) as Entity
                    : null;
                if (entity == null || entity.erased)
                {
                    return "\nNo entity has that handle.";
                }

                id = entity.ObjectId;
                var box = Extents3d.Of(entity.Points());
                picked = box == null ? new Point3d() : box.Value.MinPoint + (box.Value.MaxPoint - box.Value.MinPoint).MultiplyBy(0.5);
                return options.Reject(entity);
            });
            return new PromptEntityResult(keyword != null && status == PromptStatus.OK ? PromptStatus.Keyword : status, id, picked, keyword);
        }

        /// <summary>
        /// An entity inside a block is picked by its own handle; it is taken as picked through the
        /// first reference of model space that shows its block.
        /// </summary>
        public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
        {
            var result = GetEntity(new PromptEntityOptions(options.Message) { AllowNone = options.AllowNone });
            var containers = new List<ObjectId>();
            var db = document.Database;
            var owner = result.Status == PromptStatus.OK ? db.OwnerBlock(result.ObjectId) : null;
            while (owner != null && owner.Name != BlockTableRecord.ModelSpace)
            {
                var reference = db.References(owner).FirstOrDefault();
                if (reference == null)
                {
                    break;
                }

                containers.Add(reference.ObjectId);
                owner = db.OwnerBlock(reference.ObjectId);
            }

            return new PromptNestedEntityResult(result.Status, result.ObjectId, result.PickedPoint, containers.ToArray());
        }

        /// <summary>
        /// A keyword is given by its whole word or a start only it has, whatever the case. Enter
        /// gives the default keyword when there is one.
        /// </summary>
        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            var keywords = options.Keywords;
            var message = options.Message;
            if (options.AppendKeywordsToMessage)
            {
                message += " [" + string.Join("/", keywords) + "]" + (keywords.Default == null ? "" : " <" + keywords.Default + ">");
            }

            string keyword = null;
            var status = Ask(message, options.AllowNone || keywords.Default != null, answer =>
            {
                var found = keywords.Where(k => k.Equals(answer, StringComparison.OrdinalIgnoreCase)).ToList();
                if (found.Count == 0)
                {
                    found = keywords.Where(k => k.StartsWith(answer, StringComparison.OrdinalIgnoreCase)).ToList();
                }

                keyword = found.Count == 1 ? found[0] : null;
                return keyword == null ? "\nInvalid option keyword." : null;
            });
            if (status == PromptStatus.None && keywords.Default != null)
            {
                return new PromptResult(PromptStatus.OK, keywords.Default);
            }

            return new PromptResult(status, status == PromptStatus.None ? "" : keyword);
        }

        /// <summary>
        /// Nothing is drawn here, so there is nothing to regenerate.
        /// </summary>
        public void Regen()
        {
        }

        /// <summary>
        /// Nothing is drawn here, so there is no screen to update.
        /// </summary>
        public void UpdateScreen()
        {
        }

        /// <summary>
        /// Writes the prompt and reads answers until accept takes one (it returns null) or gives
        /// up; an answer it turns down is told with the message it returns and asked again.
        /// </summary>
        private PromptStatus Ask(string message, bool allowNone, Func<string, string> accept)
        {
            while (true)
            {
                output.Write(message + " ");
                var answer = input.ReadLine();
                output.WriteLine(answer);
                if (answer == null)
                {
                    return PromptStatus.Cancel;
                }

                answer = answer.Trim();
                if (answer.Length == 0)
                {
                    if (allowNone)
                    {
                        return PromptStatus.None;
                    }

                    continue;
                }

                var refusal = accept(answer);
                if (refusal == null)
                {
                    return PromptStatus.OK;
                }

                output.WriteLine(refusal.TrimStart('\n'));
            }
        }
    }

    public enum SamplerStatus
    {
        OK,
        NoChange,
        Cancel,
    }

    /// <summary>
    /// A drag the user answers: nothing is drawn while dragging here, so each drag takes one
    /// answer.
    /// </summary>
    public abstract class Jig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);

        protected abstract bool Update();

        internal void Run(JigPrompts prompts)
        {
            if (Sampler(prompts) == SamplerStatus.OK)
            {
                Update();
            }
        }
    }

    public abstract class EntityJig : Jig
    {
        protected EntityJig(Entity entity)
        {
            Entity = entity;
        }

        protected Entity Entity { get; }
    }

    public class JigPromptPointOptions : PromptOptions
    {
        public JigPromptPointOptions(string message)
            : base(message)
        {
        }

        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }

    public class JigPrompts
    {
        private readonly Editor editor;

        internal JigPrompts(Editor editor)
        {
            this.editor = editor;
        }

        /// <summary>
        /// The answer of the last prompt, which the drag gives back.
        /// </summary>
        internal PromptResult Result { get; private set; }

        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            var result = editor.AcquirePoint(options);
            Result = result;
            return result;
        }
    }
}
