using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Solar.Core.Jig
{
    /// <summary>
    /// Draws a 3D polyline point by point, each point and keyword going through the construct,
    /// until Enter. Once it has two points the polyline joins model space in the transaction the
    /// caller has open; cancelling keeps nothing.
    /// </summary>
    public class JigPolyline3d : EntityJig
    {
        private readonly Document _doc;
        private readonly IJigPolyline3dConstruct _construct;
        private List<Point3d> _points = new List<Point3d>();

        public JigPolyline3d(Document doc, IJigPolyline3dConstruct construct)
            : base(new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(), false))
        {
            _doc = doc;
            _construct = construct;
        }

        /// <summary>
        /// The drawn polyline, null when none was drawn.
        /// </summary>
        public ObjectId EntityId { get; private set; }

        public void Construct()
        {
            while (true)
            {
                var result = _doc.Editor.Drag(this);
                if (result.Status == PromptStatus.Keyword)
                {
                    _construct.InputKeyword(result.StringResult);
                }
                else if (result.Status == PromptStatus.OK)
                {
                    _points = _construct.InputNewPoint(((PromptPointResult)result).Value, _points);
                }
                else
                {
                    if (result.Status == PromptStatus.None && _points.Count > 1)
                    {
                        var polyline = new Polyline3d(Poly3dType.SimplePoly, new Point3dCollection(_points.ToArray()), false);
                        polyline.SetDatabaseDefaults(_doc.Database);
                        EntityId = polyline.AddToDatabase(_doc.Database, _doc.TransactionManager.TopTransaction);
                    }

                    return;
                }
            }
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            var options = new JigPromptPointOptions(_points.Count == 0 ? "\nFirst point:" : "\nNext point <done>:") { AllowNone = true };
            foreach (var keyword in _construct.GetKeywords())
            {
                options.Keywords.Add(keyword);
            }

            return prompts.AcquirePoint(options).Status == PromptStatus.Cancel ? SamplerStatus.Cancel : SamplerStatus.OK;
        }

        /// <summary>
        /// The polyline is made when the drawing ends, so there is nothing to update while it goes.
        /// </summary>
        protected override bool Update()
        {
            return true;
        }
    }
}
