using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.Constants;
using Solar.Standalone;

namespace SolarLayout.Numbering.Workers
{
    /// <summary>
    /// Numbers the racks of layout boundaries, the work of the numbering window. The numbers run
    /// on from a start number over the boundaries in their order, and in each boundary in rows
    /// along its compass: rows from the back, each from the left. Each number is a text in the
    /// numbering style at the middle of its rack, and the rack keeps it; numbering again replaces
    /// the texts. East-west racks and racks of one face are numbered apart, so boundaries of both
    /// are refused together.
    /// </summary>
    public class NumberingWorker
    {
        private readonly Document _doc;

        public NumberingWorker(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Asks for layout boundaries one by one until Enter; cancelling gives none.
        /// </summary>
        public List<ObjectId> SelectBoundaries()
        {
            var ids = new List<ObjectId>();
            while (true)
            {
                var id = LayoutBoundary.Select(_doc, Prompts.SelectBoundaryToNumber, null, out _, out var cancelled, out _, true);
                if (cancelled)
                {
                    return new List<ObjectId>();
                }

                if (id.IsNull)
                {
                    return ids;
                }

                if (!ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
        }

        /// <summary>
        /// False when the boundaries were refused.
        /// </summary>
        public bool Number(IEnumerable<ObjectId> boundaryIds, int start)
        {
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var racks = RackInstance.GetFromDrawing(db, tr, false);
                var boundaries = boundaryIds.Select(id => LayoutBoundary.CreateFromEntity(id, tr)).Where(b => b != null)
                    .Select(b => (Boundary: b, Racks: racks.Where(r => b.RackInstanceIds.Contains(r.InstanceId)).ToList()))
                    .ToList();
                if (boundaries.SelectMany(b => b.Racks).Select(r => r.Rack.IsEastWest).Distinct().Count() > 1)
                {
                    Logger.Error(ErrorMessages.NumberingDifferentSolutionTypesError);
                    return false;
                }

                var numbered = boundaries.SelectMany(b => b.Racks).Select(r => r.InstanceId).ToList();
                foreach (var text in EntitySelector.GetSolarEntitiesByType<DBText>(SolarEntityType.RackNumber, db, tr)
                    .Where(t => numbered.Contains(AcadAttributesWorker.GetValue(t.ObjectId, AttributeNames.RackInstanceOwnerId, tr))))
                {
                    tr.GetObject(text.ObjectId, OpenMode.ForWrite).Erase();
                }

                var style = TextStyleWorker.CreateTextStyle(TextStyleNames.Numbering, AppConstants.TextFontFile_Default, 0, db, tr);
                var number = start;
                foreach (var (boundary, inBoundary) in boundaries)
                {
                    var radians = Compass.GetAngleFromBoundary(db, tr, boundary) * Math.PI / 180;
                    foreach (var rack in InRows(inBoundary, radians, tr))
                    {
                        var value = number.ToString(CultureInfo.InvariantCulture);
                        var text = new DBText
                        {
                            TextString = value,
                            TextStyleId = style.ObjectId,
                            Height = VSUnitsconverter.ConvertMMRounded(400, DrawingUnitsManager.CurrentUnits),
                            Position = ((Entity)tr.GetObject(rack.ObjectId, OpenMode.ForRead)).GetCenter(),
                        };
                        text.SetDatabaseDefaults(db);
                        var id = text.AddToDatabase(db, tr);
                        id.AddValues(new List<AcadAttribute>
                        {
                            new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.RackNumber.CurrentName),
                            new AcadAttribute(AttributeNames.RackInstanceOwnerId, rack.InstanceId),
                        }, tr);
                        AcadAttributesWorker.AddValue(rack.ObjectId, new AcadAttribute(AttributeNames.Index, value), tr);
                        number++;
                    }
                }

                tr.Commit();
                return true;
            }
        }

        /// <summary>
        /// Racks whose middles, in the frame of the compass, lie within half a rack's depth of a
        /// row's first one are in that row.
        /// </summary>
        private static IEnumerable<RackInstance> InRows(List<RackInstance> racks, double radians, Transaction tr)
        {
            var placed = racks.Select(r => (Rack: r, Center: ((Entity)tr.GetObject(r.ObjectId, OpenMode.ForRead)).GetCenter()))
                .Select(r => (r.Rack, Center: new Point3d(r.Center.X * Math.Cos(radians) + r.Center.Y * Math.Sin(radians), -r.Center.X * Math.Sin(radians) + r.Center.Y * Math.Cos(radians), 0)))
                .OrderByDescending(r => r.Center.Y)
                .ToList();
            while (placed.Count > 0)
            {
                var first = placed[0];
                var row = placed.Where(r => first.Center.Y - r.Center.Y < first.Rack.Rack.DepthProjectionHorz / 2).ToList();
                foreach (var rack in row.OrderBy(r => r.Center.X))
                {
                    yield return rack.Rack;
                }

                placed = placed.Except(row).ToList();
            }
        }
    }
}
