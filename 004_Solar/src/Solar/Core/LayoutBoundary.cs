using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.Precision;
using Newtonsoft.Json;
using Solar.Standalone.Utilities;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace Solar.Core
{
    /// <summary>
    /// A closed polyline that a layout fills. It keeps its id, the compass it is linked to, and
    /// its record: the instance ids of the racks and modules of its layout, each of which keeps
    /// the boundary's id as its owner.
    /// </summary>
    public class LayoutBoundary
    {
        private readonly Record _record;

        private LayoutBoundary(ObjectId objectId, string id, string compassInstanceId, Record record, Solid3d roofSolid)
        {
            ObjectId = objectId;
            Id = id;
            CompassInstanceId = compassInstanceId;
            _record = record;
            RoofSolid = roofSolid;
        }

        public ObjectId ObjectId { get; }

        public string Id { get; }

        /// <summary>
        /// Null when the boundary follows the drawing's compass.
        /// </summary>
        public string CompassInstanceId { get; }

        public List<string> RackInstanceIds => _record.RackInstanceIds;

        public List<string> ModuleInstanceIds => _record.ModuleInstanceIds;

        public bool HasLayout => RackInstanceIds.Count > 0 || ModuleInstanceIds.Count > 0;

        /// <summary>
        /// The solid of the roof surface the boundary lies on, null on the ground.
        /// </summary>
        public Solid3d RoofSolid { get; }

        /// <summary>
        /// Null when the entity is not a layout boundary.
        /// </summary>
        public static LayoutBoundary CreateFromEntity(ObjectId id, Transaction tr)
        {
            if (!(tr.GetObject(id, OpenMode.ForRead) is AcadPolyline polyline) || AcadAttributesWorker.GetValue(id, AttributeNames.SolarEntityType, tr) != SolarEntityType.LayoutBoundary)
            {
                return null;
            }

            var record = JsonConvert.DeserializeObject<Record>(AcadAttributesWorker.GetValue(id, AttributeNames.SerializableInfo, tr) ?? "{}");
            var center = polyline.GetCenter();
            var roofSolid = polyline.Database.GetEntities<Solid3d>(tr)
                .FirstOrDefault(s => s.Layer == LayersInformation.Instance.RoofSurface.Name && ContainsInPlan(s.GetGeometricExtents(), center));
            return new LayoutBoundary(id, AcadAttributesWorker.GetValue(id, AttributeNames.SolarBoundaryId, tr),
                AcadAttributesWorker.GetValue(id, AttributeNames.CompassInstanceId, tr), record, roofSolid);
        }

        /// <summary>
        /// Makes the closed polyline a layout boundary with a new id, unless it is one already.
        /// Null when the entity is no closed polyline.
        /// </summary>
        public static LayoutBoundary FromPolyline(ObjectId id, Transaction tr)
        {
            if (!(tr.GetObject(id, OpenMode.ForRead) is AcadPolyline polyline) || !(polyline.Closed || polyline.ToNetTopo().IsClosed))
            {
                return null;
            }

            if (AcadAttributesWorker.GetValue(id, AttributeNames.SolarEntityType, tr) != SolarEntityType.LayoutBoundary)
            {
                id.AddValues(new List<AcadAttribute>
                {
                    new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.LayoutBoundary.CurrentName),
                    new AcadAttribute(AttributeNames.SolarBoundaryId, GuidTool.GenGuid()),
                }, tr);
            }

            return CreateFromEntity(id, tr);
        }

        public static List<LayoutBoundary> GetBoundaries(Database db, Transaction tr)
        {
            return GetBoundaries(db, tr, true, false);
        }

        /// <summary>
        /// The layout boundaries of model space; with onlyVisible, those on layers that are off or
        /// frozen are left out, and with onlyWithLayout those whose record is empty.
        /// </summary>
        public static List<LayoutBoundary> GetBoundaries(Database db, Transaction tr, bool onlyVisible, bool onlyWithLayout)
        {
            return EntitySelector.GetSolarEntitiesByType<AcadPolyline>(SolarEntityType.LayoutBoundary, db, tr)
                .Where(p => !onlyVisible || p.IsVisible(tr))
                .Select(p => CreateFromEntity(p.ObjectId, tr))
                .Where(b => !onlyWithLayout || b.HasLayout)
                .ToList();
        }

        /// <summary>
        /// Asks the user to pick a layout boundary. The id is null when the user answers a
        /// keyword, given in keyword, presses Enter, cancels, or picks anything but a layout
        /// boundary, which is told.
        /// </summary>
        public static ObjectId Select(Document doc, string prompt, string[] keywords, out string keyword, out bool cancelled, out Point3d point, bool allowNone)
        {
            keyword = null;
            point = new Point3d();
            var options = new PromptEntityOptions(prompt) { AllowNone = allowNone };
            options.SetRejectMessage(ErrorMessages.SelectLayoutBoundary);
            options.AddAllowedClass(typeof(AcadPolyline), true);
            foreach (var word in keywords ?? new string[0])
            {
                options.Keywords.Add(word);
            }

            var result = doc.Editor.GetEntity(options);
            cancelled = result.Status == PromptStatus.Cancel;
            if (result.Status == PromptStatus.Keyword)
            {
                keyword = result.StringResult;
            }

            if (result.Status != PromptStatus.OK)
            {
                return ObjectId.Null;
            }

            point = result.PickedPoint;
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                if (CreateFromEntity(result.ObjectId, tr) == null)
                {
                    Logger.Error(ErrorMessages.SelectLayoutBoundary);
                    return ObjectId.Null;
                }
            }

            return result.ObjectId;
        }

        /// <summary>
        /// Asks for the closed polylines a layout is to fill, one by one, until Enter; cancelling
        /// gives none.
        /// </summary>
        public static List<ObjectId> SelectToFill(Document doc)
        {
            var options = new PromptEntityOptions("\nSelect a closed polyline to fill <done>:") { AllowNone = true };
            options.SetRejectMessage(ErrorMessages.SelectLayoutBoundary);
            options.AddAllowedClass(typeof(AcadPolyline), true);
            var ids = new List<ObjectId>();
            while (true)
            {
                var result = doc.Editor.GetEntity(options);
                if (result.Status == PromptStatus.Cancel)
                {
                    return new List<ObjectId>();
                }

                if (result.Status != PromptStatus.OK)
                {
                    return ids;
                }

                if (!ids.Contains(result.ObjectId))
                {
                    ids.Add(result.ObjectId);
                }
            }
        }

        /// <summary>
        /// The area inside the boundary, in plan.
        /// </summary>
        public Polygon GetPolygon(Transaction tr)
        {
            return ((AcadPolyline)tr.GetObject(ObjectId, OpenMode.ForRead)).ToNetTopoPolygon(false);
        }

        /// <summary>
        /// The area inside the boundary in the frame of rows that run at angle degrees: turned by
        /// minus the angle about the origin. The turn leaves edges a hair off the rows' direction,
        /// which would cut the bands that rows fill, so the area is rounded to a millionth of a
        /// unit.
        /// </summary>
        public Geometry GetPolygonAlong(Transaction tr, double angle)
        {
            var turned = AffineTransformation.RotationInstance(-angle * Math.PI / 180).Transform(GetPolygon(tr));
            return GeometryPrecisionReducer.Reduce(turned, new PrecisionModel(1e6));
        }

        /// <summary>
        /// The module references of model space whose centres lie inside the boundary.
        /// </summary>
        public List<BlockReference> GetInsideModulesBlockRefs(Database db, Transaction tr)
        {
            var polygon = GetPolygon(tr);
            return EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarModule, db, tr)
                .Where(m => polygon.Contains(new Point(m.GetCenter().X, m.GetCenter().Y)))
                .ToList();
        }

        /// <summary>
        /// The layout boundary of that id, null for none.
        /// </summary>
        public static LayoutBoundary Find(Database db, Transaction tr, string id)
        {
            return GetBoundaries(db, tr, false, false).FirstOrDefault(b => b.Id == id);
        }

        /// <summary>
        /// The record holds the new instance id in place of the old one.
        /// </summary>
        public void ReplaceInstance(string oldInstanceId, string newInstanceId, Transaction tr)
        {
            string Replaced(string id) => id == oldInstanceId ? newInstanceId : id;
            SetLayout(RackInstanceIds.Select(Replaced).ToList(), ModuleInstanceIds.Select(Replaced).ToList(), tr);
        }

        /// <summary>
        /// Replaces the record of what the boundary's layout holds.
        /// </summary>
        public void SetLayout(IEnumerable<string> rackInstanceIds, IEnumerable<string> moduleInstanceIds, Transaction tr)
        {
            _record.RackInstanceIds = rackInstanceIds.ToList();
            _record.ModuleInstanceIds = moduleInstanceIds.ToList();
            AcadAttributesWorker.AddValue(ObjectId, new AcadAttribute(AttributeNames.SerializableInfo, JsonConvert.SerializeObject(_record)), tr);
        }

        private static bool ContainsInPlan(Extents3d box, Point3d point)
        {
            return point.X >= box.MinPoint.X && point.X <= box.MaxPoint.X && point.Y >= box.MinPoint.Y && point.Y <= box.MaxPoint.Y;
        }

        private class Record
        {
            public List<string> RackInstanceIds { get; set; } = new List<string>();

            public List<string> ModuleInstanceIds { get; set; } = new List<string>();
        }
    }
}
