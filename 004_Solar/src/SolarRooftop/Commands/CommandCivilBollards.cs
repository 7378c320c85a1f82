/*
 * Registers two commands, one for bollards and one for utility poles. Each records feature usage
 * and returns if no document is active. Each then hands CivilDrawBlockRef its civil layer, a 50 mm
 * size converted to the current drawing units, a prompt message and a feature name, and runs it.
 * Exceptions are caught and logged.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;

namespace SolarRooftop.Commands
{
    internal static class CommandCivilBollards
    {
        [CommandMethod("Prirador_CivilBollards")]
        public static void CivilBollards()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilBollards);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                // Units are read each time the command runs, so the size follows the units of the
                // drawing at that moment.
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // The 50 mm size is rounded in current drawing units.
                CivilDrawBlockRef entity = new CivilDrawBlockRef(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilBollards, VSUnitsconverter.ConvertMMRounded(50, units), AppConstants.MsgDrawCivilBollards, AppConstants.PnName_CivilBollards);
                entity.Execute();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        [CommandMethod("Prirador_CivilUtilityPoles")]
        public static void CivilUtilityPoles()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilUtilityPoles);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // Same flow as the bollard command, using the utility pole layer, prompt and
                // feature name.
                CivilDrawBlockRef entity = new CivilDrawBlockRef(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilUtilityPoles, VSUnitsconverter.ConvertMMRounded(50, units), AppConstants.MsgDrawCivilUtilityPolesBlock, AppConstants.PnName_CivilUtilityPoles);
                entity.Execute();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
