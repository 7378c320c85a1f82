/*
 * Registers two fence commands on the CivilFence layer, each with a 50 mm size converted to the
 * current drawing units. One draws a new fence interactively through CivilDrawPolyline.Execute.
 * The other asks for an existing polyline and builds the fence item from it with CreateItem. Both
 * record feature usage, return if no document is active, and log any exception.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;


namespace SolarRooftop.Commands
{
    internal static class CommandCivilDrawFence
    {
        [CommandMethod("Prirador_CivilDrawFence")]
        public static void Execute()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilDrawFence);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // This drawer constructor takes no prompt message, unlike the block reference
                // commands.
                CivilDrawPolyline entity = new CivilDrawPolyline(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilFence, VSUnitsconverter.ConvertMMRounded(50, units), AppConstants.PnName_CivilDrawFence);
                entity.Execute();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        [CommandMethod("Prirador_CivilDrawFenceFromEntity")]
        public static void FromEntity()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilDrawFenceFromEntity);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }

                Document doc = AcadUtility.ActiveDocument;
                // With AllowNone, pressing Enter returns status None rather than OK, so the
                // command ends quietly.
                PromptEntityOptions entOpts = new PromptEntityOptions(AppConstants.MsgCivilDrawFenceFromEntitySelect)
                {
                    AllowNone = true
                };
                entOpts.SetRejectMessage(AppConstants.MsgCivilDrawFenceFromEntityReject);
                // With exact matching, only the Polyline class itself can be picked; other entity
                // types get the reject message.
                entOpts.AddAllowedClass(typeof(AcadPolyline), true);
                PromptEntityResult entRes = doc.Editor.GetEntity(entOpts);
                if (entRes.Status != PromptStatus.OK)
                    return;

                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // The drawer gets the draw command's feature name, while usage above is recorded
                // under the from-entity name.
                CivilDrawPolyline entity = new CivilDrawPolyline(doc, LayersInformation.Instance.CivilFence, VSUnitsconverter.ConvertMMRounded(50, units), AppConstants.PnName_CivilDrawFence);
                // CreateItem uses the selected polyline's ObjectId instead of prompting for new
                // geometry.
                entity.CreateItem(entRes.ObjectId);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
