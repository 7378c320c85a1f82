/*
 * Repeatedly prompts the user to pick a layout boundary and runs recovery on each one picked,
 * until the prompt is cancelled. Exceptions end the loop and are reported through the Error
 * extension.
 */
using System;

using Autodesk.AutoCAD.Runtime;

using Solar.Core;

namespace SolarRooftop.Commands
{
    static class CommandRecoverLayout
    {
        [CommandMethod("Prirador_RecoverLayoutBoundary")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(Namespace2.Strin21, Namespace2.Strin56);
                if (AcadUtility.ActiveDocument == null) return;
                Autodesk.AutoCAD.ApplicationServices.Document doc = AcadUtility.ActiveDocument;
                Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
                // The loop ends only on cancel or on an exception. A null object id just prompts
                // again, and the keyword output is ignored.
                while (true)
                {
                    var objectId = LayoutBoundary.Select(doc, Namespace2.Strin55, null,
                        out string keyword, out bool cancelled, out Autodesk.AutoCAD.Geometry.Point3d pickedPoint, false);
                    if (cancelled) { return; }

                    if (!objectId.IsNull)
                    {
                        // Recovery runs once per pick, with the document and the picked id.
                        Recovery.RecoveryLayoutBoundary(doc, objectId);
                    }
                }

            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
    }
}
