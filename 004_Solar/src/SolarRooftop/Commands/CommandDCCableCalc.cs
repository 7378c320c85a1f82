/*
 * Defines AutoCAD commands for the cable and civil ribbon tab: showing the tab, drawing a roof
 * cable tray path, turning a picked 3D polyline into a tray path, deleting all cable routings and
 * opening the routing calculation window. Each command first reports feature usage, returns when
 * there is no active document, and logs any exception instead of letting it reach AutoCAD. The
 * tray commands stamp a Polyline3d with layer information through CableTrayPath inside one
 * transaction that is committed only at the end. The only state kept between calls is the routing
 * window, which is closed and replaced on each routing command.
 */
namespace SolarRooftop.Commands
{
    using global::SolarRooftop.Jig;
    using global::SolarRooftop.Ribbon;
    using global::SolarRooftop.Windows;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.Runtime;
    using CommunityToolkit.Mvvm.DependencyInjection;
    using Geo.Geometry;
    using Solar.Core;
    using Solar.Core.Jig;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using static SolarRooftop.RoofModeler;

    internal static class CommandDCCableCalc
    {
        #region General commands

        [CommandMethod("Prirador_CableCivilTab", CommandFlags.Modal)]
        public static void ExecuteShowTab()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();

                if (AcadUtility.ActiveDocument is null)
                    return;

                // The tab is rebuilt only when it is missing from the current ribbon, so Show
                // always has a tab to activate. If Show fails, Update is skipped.
                if (!AcadRibbonWorker.IsInCurrentRibbon(RibbonCableCivilTab.Tab))
                    RibbonCableCivilTab.Recreate();

                if (!AcadRibbonWorker.Show(RibbonCableCivilTab.Tab))
                    return;

                RibbonCableCivilTab.Update();
            }
            catch (System.Exception error)
            {
                Logger.Error(error);
            }
        }

        [CommandMethod("Prirador_CableTrayPath", CommandFlags.Modal)]
        public static void ExecutePlaceCableTrayPath()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(
                    RibbonCableCivilTab.TabId,
                    RibbonCableCivilTab.PlaceCableTraysBtnId);

                if (AcadUtility.ActiveDocument is null)
                    return;

                var doc = AcadUtility.ActiveDocument;
                var db = doc.Database;
                var currentUnits = DrawingUnitsManager.CurrentUnits;

                // An early return below leaves this transaction uncommitted, so anything written
                // through it, including the styles and layers created next, is rolled back when it
                // is disposed.
                using var trans = db.TransactionManager.StartTransaction();
                Project.CreateStylesAndLayers(db, trans);

                // The surface manager is built from the triangles of solids on the roof surface
                // layer, the roof wall layer and every layer from GetObstacleLayersNames. This
                // gives the jig the geometry it works against while the user draws.
                var jig = new JigPl3dCableConstruct
                (
                    new SurfaceManager
                    (
                        SurfaceWorker.GetTrianglesFromSolids
                        (
                            db,
                            trans,
                            [.. (new List<string> { LayersInformation.Instance.RoofSurface.Name, LayersInformation.Instance.RoofWall.Name }).Concat(GetObstacleLayersNames())]
                        )
                    ),
                    db
                );

                var jigger = new JigPolyline3d(doc, jig);
                jigger.Construct();

                // A null id means the jig produced no entity, so nothing is written.
                if (jigger.EntityId.IsNull)
                    return;

                // The entity is opened for write even if it is erased or on a locked layer. The
                // as-cast yields null when the entity is not a Polyline3d.
                var pl = trans.GetObject(jigger.EntityId, OpenMode.ForWrite, true, true) as Polyline3d;

                LayerInfoItem pathInfo = null;
                string currentLayerText = RibbonCableCivilTab.GetCurrentLayerText();
                // The ribbon's layer text is checked only after the polyline has been drawn. If it
                // is still the "not selected" placeholder, the command logs an error and exits
                // before committing.
                if (currentLayerText == LayersInformation.Instance.TrayNameRoofNotSelectedForDisplay)
                {
                    Logger.Error(ErrorMessages.CableTypeNotSelected);
                    return;
                }

                // Looks up the trench/tray entry by the display name shown on the ribbon and takes
                // its tray layer info.
                pathInfo = LayersInformation.Instance.TrenchTrayLayerInfoItemByDisplayName[currentLayerText].TrayInfo;
                // This sets the weight on the object held by the LayersInformation singleton, so
                // the 0.50 mm weight stays on that item for later uses.
                pathInfo.LineWeight = LineWeight.LineWeight050;

                var cableTrayPath = new CableTrayPath(CableTrayType.Roof);
                cableTrayPath.WriteInfoToEntity(pl, db, trans, pathInfo);

                trans.Commit();
            }
            catch (System.Exception error)
            {
                Logger.Error(error);
            }
        }

        [CommandMethod("Prirador_ConvertToTrayPath", CommandFlags.Modal)]
        public static void ExecuteConvertToTrayPath()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();

                if (AcadUtility.ActiveDocument is null)
                    return;

                var doc = AcadUtility.ActiveDocument;
                var db = doc.Database;
                var editor = doc.Editor;

                // keyword selection
                var keyWordOptions = new PromptKeywordOptions(CableTypesKeyword.PromptMessage);
                // With AllowNone, pressing Enter returns no keyword. That result matches none of
                // the cases below, so the command still asks for a polyline but returns before
                // writing anything.
                keyWordOptions.AllowNone = true;
                keyWordOptions.Keywords.Add(CableTypesKeyword.TrayLVIDC);
                keyWordOptions.Keywords.Add(CableTypesKeyword.TrayLVODC);
                keyWordOptions.Keywords.Add(CableTypesKeyword.TrayLVAC);
                keyWordOptions.Keywords.Add(CableTypesKeyword.TrayHVAC);
                keyWordOptions.Keywords.Add(CableTypesKeyword.TrayCCTV);
                keyWordOptions.Keywords.Add(CableTypesKeyword.TrayLVCOMM);
                keyWordOptions.AppendKeywordsToMessage = true;
                var keyWordRes = editor.GetKeywords(keyWordOptions);

                // entity selection
                var optSelEntRoof = new PromptEntityOptions(MsgSelectRoofTrayPath) { AllowNone = true };
                optSelEntRoof.SetRejectMessage(ErrorMessages.WrongPolylineType);
                // Passing true means only exact Polyline3d entities are accepted. Picking anything
                // else shows the reject message and prompts again.
                optSelEntRoof.AddAllowedClass(typeof(Polyline3d), true);
                var resSelEntRoof = doc.Editor.GetEntity(optSelEntRoof);
                if (resSelEntRoof.Status != PromptStatus.OK)
                    return;

                // creating surface manager
                var surfaceManager = new SurfaceManager(doc.Database);

                LayerInfoItem layerInfoItem = null;
                string selKeyWord = keyWordRes.StringResult;
                // Maps each of the six tray keywords to its layer item. Any other result leaves
                // layerInfoItem null.
                switch (selKeyWord)
                {
                    case CableTypesKeyword.TrayLVIDC: layerInfoItem = LayersInformation.Instance.TrayLVIDC; break;
                    case CableTypesKeyword.TrayLVODC: layerInfoItem = LayersInformation.Instance.TrayLVODC; break;
                    case CableTypesKeyword.TrayLVAC: layerInfoItem = LayersInformation.Instance.TrayLVAC; break;
                    case CableTypesKeyword.TrayHVAC: layerInfoItem = LayersInformation.Instance.TrayHVAC; break;
                    case CableTypesKeyword.TrayCCTV: layerInfoItem = LayersInformation.Instance.TrayCCTV; break;
                    case CableTypesKeyword.TrayLVCOMM: layerInfoItem = LayersInformation.Instance.TrayLVCOMM; break;
                }

                if (layerInfoItem is null)
                    return;

                using var trans = db.TransactionManager.StartTransaction();
                // Reopens the picked entity in this transaction for writing. Erased entities and
                // entities on locked layers are still opened.
                var pl = trans.GetObject(resSelEntRoof.ObjectId, OpenMode.ForWrite, true, true) as Polyline3d;
                string layerName = layerInfoItem.Name;

                var cableTrayPath = new CableTrayPath(CableTrayType.Roof);
                // Writes the chosen layer item onto the polyline as a roof tray path, the same way
                // the drawing command does.
                cableTrayPath.WriteInfoToEntity(pl, db, trans, layerInfoItem);

                trans.Commit();
            }
            catch (System.Exception error)
            {
                Logger.Error(error);
            }
        }

        [CommandMethod("Prirador_Delete_DCRoutings", CommandFlags.Modal)]
        public static void DeleteRoutings()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(
                    RibbonCableCivilTab.TabId,
                    RibbonCableCivilTab.DeleteRoutingsBtnId);

                if (AcadUtility.ActiveDocument is null)
                    return;

                var db = AcadUtility.ActiveDocument.Database;

                using var trans = db.TransactionManager.StartTransaction();
                // Collects every cable routing in the drawing and removes each one inside this
                // single transaction. An exception before Commit rolls back all the removals
                // together.
                var routings = CableRouting.GetFromDrawing(db, trans);
                foreach (var r in routings)
                    r.RemoveFromDrawing();


                trans.Commit();
            }
            catch (System.Exception error)
            {
                Logger.Error(error);
            }
        }

        /// <summary>
        /// Holds the most recently opened routing window between runs of the routing command, so
        /// the next run can close it first.
        /// </summary>
        private static SolarRooftop.Windows.WindowCalcRouting _routingWindow;

        [CommandMethod("Prirador_RouteCables", CommandFlags.Modal)]
        public static void ExecuteCalcRoutings()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(
                    RibbonCableCivilTab.TabId,
                    RibbonCableCivilTab.ConnectDevicesBtnId);

                if (AcadUtility.ActiveDocument is null)
                    return;

                var doc = AcadUtility.ActiveDocument;
                var db = doc.Database;

                // Any exception from closing the previous window is ignored, so an old window that
                // is already closed does not stop a new one from opening.
                if (_routingWindow != null)
                {
                    try
                    {
                        _routingWindow.Close();
                    }
                    catch
                    {
                    }
                }


                _routingWindow = new WindowCalcRouting(doc);
                // Shows the new window for the active document as a modal dialog through
                // UIUtility.
                UIUtility.ShowModalWindow(_routingWindow);

            }
            catch (System.Exception error)
            {
                Logger.Error(error);
            }
        }

        #endregion
    }
}
