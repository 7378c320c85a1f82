using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Buffer;
using Solar.Core;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace SolarRooftop
{
    /// <summary>
    /// Makes roads: the path the user gives becomes the road's centre line, and the road is the
    /// area of the given width along it, outlined and hatched with the pattern of its type.
    /// </summary>
    public class CivilDrawPath
    {
        private readonly Document _doc;

        public CivilDrawPath(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// The user draws the centre line point by point. The id is the road's outline, or null
        /// when no path was drawn.
        /// </summary>
        public void CreateRoad(LayerInfoItem layerInfo, double hatchScale, double width, string civilType, string hatchType, out ObjectId entityId)
        {
            var pathId = new CivilDrawPolyline(_doc, layerInfo, 0, CivilEntityType.RoadCenterline).Execute();
            entityId = pathId.IsNull ? ObjectId.Null : MakeRoad(pathId, layerInfo, hatchScale, width, civilType, hatchType);
        }

        /// <summary>
        /// The user picks a polyline that becomes the centre line.
        /// </summary>
        public void ConvertToRoad(LayerInfoItem layerInfo, double hatchScale, double width, string civilType, string hatchType, out ObjectId entityId)
        {
            entityId = ObjectId.Null;
            var options = new PromptEntityOptions("\nSelect the centre line of the road: ") { AllowNone = true };
            options.SetRejectMessage(AppConstants.MsgCivilDrawFenceFromEntityReject);
            options.AddAllowedClass(typeof(AcadPolyline), true);
            var result = _doc.Editor.GetEntity(options);
            if (result.Status != PromptStatus.OK)
            {
                return;
            }

            new CivilDrawPolyline(_doc, layerInfo, 0, CivilEntityType.RoadCenterline).CreateItem(result.ObjectId);
            entityId = MakeRoad(result.ObjectId, layerInfo, hatchScale, width, civilType, hatchType);
        }

        /// <summary>
        /// The road's edges are closed polylines, the first its outline and any others the holes a
        /// closed path leaves, and the hatch fills between them.
        /// </summary>
        private ObjectId MakeRoad(ObjectId pathId, LayerInfoItem layerInfo, double hatchScale, double width, string civilType, string hatchType)
        {
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = _doc.TransactionManager.StartTransaction())
            {
                var path = (AcadPolyline)tr.GetObject(pathId, OpenMode.ForRead);
                var parameters = new BufferParameters { EndCapStyle = EndCapStyle.Flat, JoinStyle = JoinStyle.Mitre };
                var area = (Polygon)path.ToNetTopo().Buffer(width / 2, parameters);

                var edgeIds = new List<ObjectId>();
                foreach (var ring in new[] { area.ExteriorRing }.Concat(area.InteriorRings))
                {
                    var edge = ring.ToPolyline();
                    edge.SetDatabaseDefaults(db);
                    edge.Layer = layerInfo.Name;
                    edgeIds.Add(edge.AddToDatabase(db, tr));
                    AcadAttributesWorker.AddValue(edgeIds.Last(), new AcadAttribute(AttributeNames.CivilEntityType, civilType), tr);
                }

                var hatch = new Hatch();
                hatch.SetDatabaseDefaults(db);
                hatch.Layer = layerInfo.Name;
                var hatchId = hatch.AddToDatabase(db, tr);
                hatch.PatternScale = hatchScale;
                hatch.SetHatchPattern(HatchPatternType.PreDefined, hatchType);
                hatch.Associative = true;
                for (var i = 0; i < edgeIds.Count; i++)
                {
                    hatch.AppendLoop(i == 0 ? HatchLoopTypes.Outermost : HatchLoopTypes.Default, new ObjectIdCollection { edgeIds[i] });
                }

                hatch.EvaluateHatch(true);
                AcadAttributesWorker.AddValue(hatchId, new AcadAttribute(AttributeNames.CivilEntityType, civilType), tr);
                tr.Commit();
                return edgeIds[0];
            }
        }
    }
}
