using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using SolarLayout.Windows;

namespace SolarLayout.Commands;

internal static class CommandRackSettings
{

    [CommandMethod("Prirador_RackSettings")]
    public static void Execute()
    {
        try
        {
            FeatureUsage.OnFeatureUsed();
            // Does nothing when no drawing is open.
            if (AcadUtility.ActiveDocument == null)
                return;

            var storage = StorageContainer.Load();
            var racks = storage.Racks;
            var modules = storage.Modules;

            var finish = false;
            // The dialog reopens with the edited racks until duplicates are resolved and saved;
            // cancelling ends the loop and discards the edits.
            while (!finish)
            {
                var window = new WindowRackSettings();
                window.Init(racks, modules);
                if (Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(null, window) != true)
                {
                    finish = true;
                    continue;
                }


                foreach (var rack in window.Racks)
                {
                    // A spacing of zero is stored as -1, the marker for "not set".
                    if (rack.ModuleBetweenDistance == 0)
                        rack.ModuleBetweenDistance = -1;
                }

                // Only saves when the duplicate check returns true, otherwise the loop shows the
                // dialog again.
                if (Audit.CheckAndRenameDuplicates(window.Racks, true))
                {
                    storage.Racks = window.Racks;
                    storage.Save();
                    finish = true;
                }

            }
        }
        catch (System.Exception exc)
        {
            // Any failure is logged here so the command never throws into AutoCAD.
            Logger.Error(exc, true);
        }
    }
}
