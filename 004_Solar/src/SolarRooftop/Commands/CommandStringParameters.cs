/*
 * Registers a command that opens the string parameters window for the active document. Once the
 * user confirms the window, the command highlights the string mapping again if the drawing already
 * had it highlighted.
 */
using SolarRooftop.Windows.StringParams;
using Solar.Core;
using SolarRooftop.Windows;
using System;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Commands
{
    internal static class CommandStringParameters
    {
        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_StringParameters", Autodesk.AutoCAD.Runtime.CommandFlags.Modal)]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();

                var doc = AcadUtility.ActiveDocument;
                if (doc == null)
                    return;

                // A cancelled or closed window returns a value other than true, and the highlight
                // is then left untouched.
                if (UIUtility.ShowModalWindow(new WindowStringParameters(doc)) != true) 
                    return;
                var ishighlighted = StringMappingHighlighter.IsHighlighted(doc);
                // Highlight is called, with true, only when highlighting is already active.
                if (ishighlighted) StringMappingHighlighter.Highlight(doc, ishighlighted);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, true);
            }
        }
    }
}
