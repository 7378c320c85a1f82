/*
 * Registers two commands that draw removal areas with CivilDrawPolyline: one for loam removal and
 * one for vegetation removal. Loam removal passes a 250 mm size and vegetation removal 50 mm, each
 * rounded in the current drawing units, together with its own layer, prompt message and feature
 * name. Both record usage first, return if no document is active, and log any exception.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;

namespace SolarRooftop.Commands
{
    internal static class CommandCivilRemoval
    {
        [CommandMethod("Prirador_CivilLoamRemoval")]
        public static void LoamRemoval()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilLoamRemoval);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // The loam removal size is 250 mm, five times the 50 mm used by the other civil
                // commands.
                CivilDrawPolyline entity = new CivilDrawPolyline(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilLoamRemoval, VSUnitsconverter.ConvertMMRounded(250, units), AppConstants.MsgDrawCivilLoamRemoval, AppConstants.PnName_CivilLoamRemoval);
                entity.Execute();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        [CommandMethod("Prirador_CivilVegetationRemoval")]
        public static void VegetationRemoval()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilVegetationRemoval);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // Same flow as loam removal, with the vegetation layer and the 50 mm size.
                CivilDrawPolyline entity = new CivilDrawPolyline(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilVegetationRemoval, VSUnitsconverter.ConvertMMRounded(50, units), AppConstants.MsgDrawCivilVegetationRemoval, AppConstants.PnName_CivilVegetationRemoval);
                entity.Execute();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
