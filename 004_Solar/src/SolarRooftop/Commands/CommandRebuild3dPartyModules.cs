using System;
using System.Collections.Immutable;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using Line = Autodesk.AutoCAD.DatabaseServices.Line;

using Solar.Core;
using Solar.Core.Boundaries;
using Solar.Core.Drs;

using SolarRooftop.Windows;
using Solar.Standalone;

namespace SolarRooftop.Commands
{
    /// <summary>
    /// Commands for rebuilding 3rd party modules.
    /// </summary>

    static class CommandRebuild3dPartyModules
    {
        /// <summary>
        /// Execute command logic for North or South direction of the objects.
        /// </summary>

        [CommandMethod("Prirador_Rebuild3dPartySingle")]
        public static void ExecuteSingle()
        {
            // Passing false to the window is the only setting that separates this from other uses
            // of the same window.
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;

                UIUtility.ShowModalWindow(new WindowBuildSouth(false));

            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
        /// <summary>
        /// Execute command logic for East or West direction of the objects.
        /// </summary>

        [CommandMethod("Prirador_Rebuild3dPartyEastWest")]
        public static void ExecuteEastWest()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;

                // Same flag as the single-direction command, applied to the east-west build
                // window.
                UIUtility.ShowModalWindow(new WindowBuildEastWest(false));

            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }

    }   
}
