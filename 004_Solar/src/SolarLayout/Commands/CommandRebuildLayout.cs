/*
 * Registers an AutoCAD command that opens the build window over the stored racks for the active
 * document.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using SolarLayout.Windows;

namespace SolarLayout.Commands;

internal static class CommandRebuildLayout
{

    [CommandMethod("Prirador_RebuildLayout")]
    public static void Execute()
    {
        try
        {
            FeatureUsage.OnFeatureUsed();
            if (AcadUtility.ActiveDocument == null)
                return;

            var storage = StorageContainer.Load();
            // Clears UseMM on every loaded rack before the window gets them, whatever value was
            // stored.
            foreach (var rack in storage.Racks)
                rack.UnitsSettings.UseMM = false;
            UIUtility.ShowModalWindow(new WindowBuild(storage.Racks, AcadUtility.ActiveDocument, true));
        }
        catch (System.Exception exc)
        {
            Logger.Error(exc, true);
        }
    }
}
