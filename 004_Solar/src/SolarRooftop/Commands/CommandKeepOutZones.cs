/*
 * Shows the keep-out zones window and, only if the view model then reports ShouldRun, creates
 * keep-out zones in the active drawing. The zones come from a copy of the current drawing's
 * keep-out settings with UseMM switched off. The creation runs as the worker's CreateZones method
 * handed to a CommandRunner. It returns early when there is no active document, and exceptions go
 * to the Error extension.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Solar.Core;
using Solar.Core.Changes;
using SolarRooftop.Windows;

namespace SolarRooftop.Commands
{
    static class CommandKeepOutZones
    {
        [CommandMethod("Prirador_ObstacleZones")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;
                Document doc = AcadUtility.ActiveDocument;

                var viewModel = new KeepOutZonesViewModel();
                var win = new WindowKeepOutZones(viewModel);
                UIUtility.ShowModalWindow(win);
                // ShouldRun is read after the modal window has closed, so whatever the window set
                // on the view model decides whether any zones are made.
                if (!viewModel.ShouldRun)
                {
                    return;
                }
                var keepOut = DrawingSettingsManager.CurrentDrawingSettings.KeepOutSettings;
                // Work on a copy, in the drawing's own units, so that switching its units below
                // never changes the stored drawing settings.
                keepOut = keepOut.Clone();
                keepOut.UnitsSettings.UseMM = false;


                // The worker gets the document and the cloned settings, and its CreateZones method
                // is handed to CommandRunner as a delegate run through Execute.
                var runner = new CommandRunner(new KeepoutZonesWorker(doc, keepOut).CreateZones);
                runner.Execute();
            }
            catch (System.Exception ex) 
            {
                ex.Error();
            }
        }
    }
}
