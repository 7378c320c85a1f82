/*
 * Opens the label tag composer window modally for the active document. It returns at once when no
 * document is open and reports any exception through the Error extension.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

using Solar.Core;
using Solar.Core.Drs;

using SolarRooftop.Windows;

namespace SolarRooftop.Commands
{
    static class CommandLabelTagComposer
    {
        [CommandMethod("Prirador_LabelTagComposer")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;
                Document doc = AcadUtility.ActiveDocument;
                var db = doc.Database;

                // The window receives the document itself, and the command does no drawing work of
                // its own.
                UIUtility.ShowModalWindow(new WindowLabelTagComposer(doc));
            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
    }
}
