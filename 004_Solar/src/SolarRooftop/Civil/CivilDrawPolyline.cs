using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace SolarRooftop
{
    /// <summary>
    /// Draws a civil polyline on its civil layer with the given width, marked with its civil
    /// type. The callers name the civil type either as it is, after the prompt, or through the
    /// command that draws it (Prirador_Civil and the type), followed by the group the polyline
    /// joins.
    /// </summary>
    public class CivilDrawPolyline
    {
        private const string CommandPrefix = "Prirador_Civil";

        private readonly Document _doc;
        private readonly LayerInfoItem _layerInfo;
        private readonly double _width;
        private readonly string _message;
        private readonly string _civilType;
        private readonly string _group;

        public CivilDrawPolyline(Document doc, LayerInfoItem layerInfo, double width, string civilType)
            : this(doc, layerInfo, width, null, civilType)
        {
        }

        public CivilDrawPolyline(Document doc, LayerInfoItem layerInfo, double width, string messageOrCommand, string civilTypeOrGroup)
        {
            _doc = doc;
            _layerInfo = layerInfo;
            _width = width;
            if (messageOrCommand != null && messageOrCommand.StartsWith(CommandPrefix))
            {
                _civilType = messageOrCommand.Substring(CommandPrefix.Length);
                _group = civilTypeOrGroup;
            }
            else
            {
                _message = messageOrCommand;
                _civilType = civilTypeOrGroup;
            }

            _message = _message ?? "\nPoint of the " + CivilEntityType.GetDisplayName(_civilType).ToLowerInvariant() + ": ";
        }

        /// <summary>
        /// The user gives the points one by one; Enter ends the polyline, and a point on the first
        /// one closes it. Fewer than two points draw nothing, and nothing is drawn on cancel; the
        /// id is then null.
        /// </summary>
        public ObjectId Execute()
        {
            var points = new List<Point3d>();
            var closed = false;
            var options = new PromptPointOptions(_message) { AllowNone = true };
            while (!closed)
            {
                var result = _doc.Editor.GetPoint(options);
                if (result.Status == PromptStatus.Cancel)
                {
                    return ObjectId.Null;
                }

                if (result.Status != PromptStatus.OK)
                {
                    break;
                }

                closed = points.Count > 2 && result.Value == points[0];
                if (!closed)
                {
                    points.Add(result.Value);
                }

                options.BasePoint = result.Value;
                options.UseBasePoint = true;
            }

            if (points.Count < 2)
            {
                return ObjectId.Null;
            }

            using (_doc.LockDocument())
            using (var tr = _doc.TransactionManager.StartTransaction())
            {
                var polyline = new AcadPolyline();
                polyline.SetDatabaseDefaults(_doc.Database);
                polyline.SetPoints(points);
                polyline.Closed = closed;
                var id = polyline.AddToDatabase(_doc.Database, tr);
                CreateItem(id);
                tr.Commit();
                return id;
            }
        }

        /// <summary>
        /// Makes the polyline a civil item: it moves to the civil layer and takes the width, the
        /// civil type and the group.
        /// </summary>
        public void CreateItem(ObjectId polylineId)
        {
            using (_doc.LockDocument())
            using (var tr = _doc.TransactionManager.StartTransaction())
            {
                _layerInfo.Create(_doc.Database, tr);
                var polyline = (AcadPolyline)tr.GetObject(polylineId, OpenMode.ForWrite);
                polyline.Layer = _layerInfo.Name;
                polyline.ConstantWidth = _width;
                AcadAttributesWorker.AddValue(polylineId, new AcadAttribute(AttributeNames.CivilEntityType, _civilType), tr);
                if (!string.IsNullOrEmpty(_group))
                {
                    AcadAttributesWorker.AddValue(polylineId, new AcadAttribute(AttributeNames.GroupName, _group), tr);
                }

                tr.Commit();
            }
        }
    }
}
