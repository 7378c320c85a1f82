/*
 * Implements a command that places a leader showing how many cable routes cross a line the user
 * picks. The user picks two points. The leader's arrow goes where that segment first crosses a
 * cable tray path or trench, and the text gives the total, plus and minus counts of cable routing
 * polylines crossed by the same segment. Each leader is built in its own transaction with its
 * points rotated by the negative compass angle, then styled, tagged and rotated back by the
 * compass angle before commit. The command loops until a point prompt is cancelled, and any
 * exception ends it and is logged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Internal;
using NetTopologySuite.Geometries;
using Solar.Core;
using Solar.Standalone;
using Solar.Standalone.Geometry;
using Solar.Standalone.GlobalTypes.Colors;

namespace SolarRooftop.Commands
{
    internal static class CommandCableCount
    {
        [CommandMethod("Prirador_CableCount")]
        public static void Execute()
        {
            // Any exception, including one from inside a transaction, ends the whole loop and is
            // only logged; it does not reach AutoCAD.
            try
            {
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_MappingString, AppConstants.PnName_CableCount);
                if (AcadUtility.ActiveDocument == null)
                    return;
                var doc = AcadUtility.ActiveDocument;
                var database = doc.Database;
                var editor = doc.Editor;
                // The loop lets the user place several leaders in a row; only a point prompt that
                // does not return OK leaves it.
                while (true)
                {
                    PromptPointOptions p1Opts = new PromptPointOptions("\nSelect the left endpoint of the pointer line:");
                    PromptPointResult p1 = editor.GetPoint(p1Opts);
                    if (p1.Status != PromptStatus.OK)
                        return;
                    // GetPoint returns UCS coordinates, so the point is moved to WCS to match the
                    // coordinates of the tray and trench entities it is tested against.
                    Point3d p1WCS = p1.Value.ConvertToWCS(editor);

                    // BasePoint expects UCS coordinates, so the first point is converted back;
                    // with UseBasePoint the rubber-band line starts there.
                    PromptPointOptions p2Opts = new PromptPointOptions("\nSelect the right endpoint of the pointer line:")
                    {
                        BasePoint = p1WCS.ConvertToUCS(editor),
                        UseBasePoint = true
                    };
                    PromptPointResult p2 = editor.GetPoint(p2Opts);
                    if (p2.Status != PromptStatus.OK)
                        return;
                    Point3d p2WCS = p2.Value.ConvertToWCS(editor);
                    // One transaction per leader, so earlier leaders stay committed if a later
                    // pass is cancelled; leaving through continue disposes it without Commit.
                    using (Transaction transaction = doc.TransactionManager.StartTransaction())
                    {

                        // Tray paths come before trench main entities in this list, so when a
                        // segment crosses both, the tray is used for the arrow point.
                        List<Polyline3d> lines = new List<Polyline3d>();
                        foreach (CableTrayPath tray in CableTrayPath.GetFromDrawing(database, transaction))
                        {
                            lines.Add(tray.GetEntity(transaction));
                        }
                        foreach (Trench t in Trench.GetFromDrawing(database, transaction))
                        {
                            lines.Add(t.GetMainEntity(transaction));
                        }
                        // Точка пересечения с трем

                        var ipPLine = FindIntersectPoint(p1WCS, p2WCS, lines);
                        // A null result means the segment crosses no tray or trench; an error is
                        // shown and the user picks again.
                        if (ipPLine == null)
                        {
                            UIUtility.ShowError("Указатель не пересекает лоток или траншею.\nЗначения в выноске отсутствуют.");
                            continue;
                        }
                        var ip = ipPLine.ToPoint3d();
                        // The counts use the picked segment itself, not the tray or trench that
                        // was hit, and are taken before any rotation.
                        string count = GetCablesCountText(p1WCS, p2WCS, database, transaction);

                        // Both leader points are rotated by the negative compass angle, so the
                        // left/right dogleg test below works in the compass frame; the entity is
                        // rotated back by the same angle before commit.
                        double angle = Compass.GetAngle(database, transaction);
                        ip = ip.RotateAtZ(-angle);
                        p2WCS = p2WCS.RotateAtZ(-angle);

                        // Добавляем слой
                        LayersInformation.Instance.CableCount.Create(database, transaction);

                        // Подготавливаем основу выноски
                        MLeader entity = new MLeader();
                        // One leader cluster with one leader line: the first vertex, at the
                        // intersection, carries the arrow, and the last vertex, at the second
                        // pick, carries the text.
                        int index = entity.AddLeader();
                        int indexLine = entity.AddLeaderLine(index);
                        entity.AddFirstVertex(indexLine, ip);
                        entity.AddLastVertex(indexLine, p2WCS);

                        // Определяем направление выноски
                        using (var mtext = new MText())
                        {
                            mtext.Contents = count;
                            entity.ContentType = ContentType.MTextContent;
                            entity.MText = mtext;
                            entity.SetTextAttachmentType(TextAttachmentType.AttachmentMiddleOfTop, LeaderDirectionType.RightLeader);
                            entity.SetTextAttachmentType(TextAttachmentType.AttachmentMiddleOfTop, LeaderDirectionType.LeftLeader);
                            entity.SetTextAttachmentType(TextAttachmentType.AttachmentMiddleOfTop, LeaderDirectionType.TopLeader);
                            entity.SetTextAttachmentType(TextAttachmentType.AttachmentMiddleOfTop, LeaderDirectionType.BottomLeader);
                            mtext.Location = p2WCS;
                        }
                        // direction of dogleg depends on direction of leader
                        int leaderIndex = entity.GetLeaderIndex(0);
                        // The dogleg points toward the side the text lies on, for example ip
                        // (10,0) and p2 (4,3) give (-6,3), whose X dot product -6 is negative, so
                        // the dogleg points along -X.
                        double sign = 1;
                        if ((p2WCS - ip).DotProduct(Vector3d.XAxis) < 0)
                        {
                            sign = -1;
                        }
                        entity.SetDogleg(leaderIndex, Vector3d.XAxis.MultiplyBy(sign));
                        // The same end points are applied again after the dogleg is set, so the
                        // leader line still runs from the intersection to the second pick.
                        entity.SetFirstVertex(indexLine, ip);
                        entity.SetLastVertex(indexLine, p2WCS);

                        // Добавляем основу выноски
                        entity.AddToDatabase(database, transaction);

                        // Создаем стили для выноски и текста
                        double arrowSize = VSUnitsconverter.ConvertMMToPrimaryUnrounded(1);
                        double textHeight = VSUnitsconverter.ConvertMMToPrimaryUnrounded(2.5);
                        TextStyleTableRecord textStyle = TextStyleWorker.CreateTextStyle(AppConstants.TextStyleName_Default, AppConstants.TextFontFile_Default, textHeight, database, transaction);
                        textStyle.Annotative = AnnotativeStates.NotApplicable;
                        MLeaderStyle style = TextStyleWorker.CreateMLeaderStyle(AppConstants.TextStyleName_Default, database, transaction);
                        style.Annotative = AnnotativeStates.NotApplicable;

                        // Добавляем текущий контекст выноски
                        ObjectContextCollection contextColl = database.ObjectContextManager.GetContextCollection(AppConstants.AnnotationScalesContext);
                        ObjectContexts.AddContext(entity, contextColl.CurrentContext);
                        // Это должно быть выполнено после добавления контекста иначе будет ошибка !!!
                        entity.Annotative = AnnotativeStates.NotApplicable;

                        // Задаем цвет выноски
                        entity.Color = Color.FromColorIndex(ColorMethod.ByColor, (short)Aci.WhiteBlack);
                        entity.TextColor = Color.FromColorIndex(ColorMethod.ByColor, (short)Aci.WhiteBlack);

                        // Задаем стиль
                        TextStyleWorker.SetLeaderStyle(entity, style, textStyle, database);

                        // Задаем параметры текста
                        entity.TextHeight = textHeight;
                        entity.ArrowSize = arrowSize;

                        // Задаем слой
                        entity.Layer = LayersInformation.Instance.CableCount.Name;
                        // With a zero dogleg length, no landing segment is drawn, so the text
                        // attaches directly at the second picked point.
                        entity.LineWeight = LineWeight.LineWeight000;
                        entity.Annotative = AnnotativeStates.NotApplicable;
                        entity.DoglegLength = 0;

                        // Дополнительны настройки вида выноски
                        ObjectId arrowBlockId = TextStyleWorker.GetArrowObjectId(database, "Солнце");
                        if (!arrowBlockId.IsNull)
                        {
                            entity.ArrowSymbolId = arrowBlockId;
                        }
                        // The wrapper tags the leader with the cable count leader entity type
                        // name.
                        var acadEntity = new AcadEntity(entity.ObjectId, database, transaction);
                        acadEntity.SolarEntityType = SolarEntityType.CableCountLeader.CurrentName;
                        // Возвращаем на место
                        entity.RotateAtZ(angle, new Point3d());
                        transaction.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds a line from the two points and tests it against every cable routing polyline.
        /// Each crossing route adds one to the total and one to either plus or minus, and any
        /// polarity other than Plus counts as minus, so the total always equals plus plus minus.
        /// For example, three crossed routes with two Plus give "3\n+ 2\n- 1"; with no crossings
        /// the text is "0\n+ 0\n- 0".
        /// </summary>
        private static string GetCablesCountText(Point3d start, Point3d stop, Database db, Transaction t)
        {
            LineString line = new LineString(new Coordinate[] { start.ToNetTopo(), stop.ToNetTopo() });
            List<Polyline3d> routingEntities = EntitySelector.GetSolarEntitiesByType<Polyline3d>(SolarEntityType.CableRouting, db, t);
            int count = 0;
            int countPlus = 0;
            int countMinus = 0;
            foreach (var routingEntity in routingEntities)
            {
                var routingLine = routingEntity.ToNetTopo(true);
                if (routingLine.Intersects(line))
                {
                    count++;
                    var routing = CableRouting.CreateFromEntity(routingEntity.ObjectId, t);
                    if (routing.PolarityType == Polarity.PolarityType.Plus)
                    {
                        countPlus++;
                    }
                    else
                    {
                        countMinus++;
                    }
                }
            }
            return $"{count}\n+ {countPlus}\n- {countMinus}";
        }

        /// <summary>
        /// Returns the crossing point with the first polyline in list order that intersects the
        /// segment, or null if none does. When that polyline crosses the segment more than once,
        /// the intersection geometry's Coordinate gives only one of those points.
        /// </summary>
        private static Geo.Geometry.Vertex FindIntersectPoint(Point3d start, Point3d stop, List<Polyline3d> lines)
        {
            LineString line = new LineString(new Coordinate[] { start.ToNetTopo(), stop.ToNetTopo() });
            foreach (var poly in lines)
            {
                var routingLine = poly.ToNetTopo(true);
                if (routingLine.Intersects(line))
                {
                    return routingLine.Intersection(line).Coordinate.ToGeoVertex();
                }
            }
            return null;
        }
    }
}
