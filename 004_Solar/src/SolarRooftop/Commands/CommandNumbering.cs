/*
 * Opens the numbering window modally when a document is active. The command itself only records
 * feature usage, checks for a document and reports exceptions through the Error extension.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Solar.Core;

using SolarLayout.Numbering;
using SolarLayout.Numbering.Workers;

using SolarRooftop.Windows;

namespace SolarRooftop.Commands
{
    static class CommandNumbering
    {
        [CommandMethod("Prirador_Numbering")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;
                UIUtility.ShowModalWindow(new WindowNumbering());
            }
            catch (System.Exception ex)        
            {
                ex.Error();
            }
        }
        
    }
}
