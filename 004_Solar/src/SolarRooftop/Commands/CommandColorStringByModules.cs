/*
 * Registers a command that opens a modal string colorization window for the active drawing. It
 * records usage and returns when no document is open.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone.Exceptions;
using SolarRooftop.Windows;

namespace SolarRooftop.Commands
{
    public static class CommandColorStringByModules
    {
        [CommandMethod("Prirador_ColorStringByModules")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument is null)
                {
                    return;
                }

                var doc = AcadUtility.ActiveDocument;
                // Ground-mount drawings are rejected before the window is built. The UserException
                // thrown here is caught just below and only logged.
                if (GroundMappingWorker.IsGroundMountSystem(doc))
                {
                    throw new UserException(ErrorMessages.NotImplementedForGround);
                }

                UIUtility.ShowModalWindow(new WindowStringColorization(doc));
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
