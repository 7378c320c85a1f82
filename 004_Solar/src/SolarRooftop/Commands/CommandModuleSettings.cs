/*
 * Loads the stored configuration, turns off UseMM on its units settings and shows the module
 * settings window modally on that same configuration object. It returns when no document is
 * active, and exceptions are reported through the Error extension.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using Solar.Core;
using SolarRooftop.Windows;

namespace SolarRooftop.Commands
{
    static class CommandModuleSettings
    {
        [CommandMethod("Prirador_ModuleSetting")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;
                Document doc = AcadUtility.ActiveDocument;

                var config = StorageContainer.Load();
                var unitsSettings = config.UnitsSettings;
                // The change is made on the loaded object before the window is created, so the
                // window opens with UseMM already off.
                unitsSettings.UseMM = false;
                UIUtility.ShowModalWindow(new WindowModuleSettings(config));

            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
    }
}
