/*
 * Registers an AutoCAD command that loads the stored racks and modules, shows the rack settings
 * dialog, and repeats it until the user cancels or the edited racks are saved.
 */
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
            if (AcadUtility.ActiveDocument == null)
                return;

            var storage = StorageContainer.Load();
            var racks = storage.Racks;
            var modules = storage.Modules;

            var finish = false;
            // Each pass builds a new window; after a rejected save the edited racks feed the next
            // pass, while the modules stay as first loaded.
            while (!finish)
            {
                var window = new WindowRackSettings();
                window.Init(racks, modules);
                // Any result other than true, including false or null, ends the loop without
                // saving.
                if (Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(null, window) != true)
                {
                    finish = true;
                    continue;
                }


                // Only saves when the duplicate check passes, otherwise the loop shows the dialog
                // again with the edited racks, the duplicates renamed.
                var edited = window.Racks;
                if (storage.SaveRacks(edited))
                {
                    finish = true;
                }
                else
                {
                    racks = edited;
                }

            }
        }
        catch (System.Exception exc)
        {
            Logger.Error(exc, true);
        }
    }
}
