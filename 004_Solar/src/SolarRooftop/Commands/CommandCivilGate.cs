/*
 * Registers two commands, one for pedestrian gates and one for vehicle gates. They share the same
 * flow: record feature usage, return if no document is active, and build a CivilDrawBlockRef. That
 * drawer gets the gate's layer, a 50 mm size rounded in the current drawing units, its prompt
 * message and its feature name, and runs. The two differ only in those layer, message and name
 * values, and any exception is logged.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;

namespace SolarRooftop.Commands
{
    internal static class CommandCivilGate
    {
        [CommandMethod("Prirador_CivilGateMan")]
        public static void GateMan()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilGateMan);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // The size is converted from millimetres with the drawing units read when the
                // command runs.
                CivilDrawBlockRef entity = new CivilDrawBlockRef(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilGateMan, VSUnitsconverter.ConvertMMRounded(50, units), AppConstants.MsgDrawCivilGateMan, AppConstants.PnName_CivilGateMan);
                entity.Execute();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        [CommandMethod("Prirador_CivilGateVehicle")]
        public static void CivilGateVehicle()
        {
            try
            {
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilGateVehicle);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                // Same as the pedestrian gate, with the vehicle gate layer, prompt and feature
                // name.
                CivilDrawBlockRef entity = new CivilDrawBlockRef(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilGateVehicle, VSUnitsconverter.ConvertMMRounded(50, units), AppConstants.MsgDrawCivilGateVehicle, AppConstants.PnName_CivilGateVehicle);
                entity.Execute();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
