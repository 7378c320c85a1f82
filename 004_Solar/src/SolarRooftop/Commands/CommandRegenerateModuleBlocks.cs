/*
 * Records feature usage and hands the active document to RegenerateModuleBlocks.Regenerate. The
 * document is passed without a null check, and any exception ends in the Error extension.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Solar.Core;
using Types = Solar.Core.Types;

using SolarRooftop.Builders;

using Exception = System.Exception;

namespace SolarRooftop.Commands
{
    class CommandRegenerateModuleBlocks
    {
        [CommandMethod("Prirador_Moduleblockupdate")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                var doc = AcadUtility.ActiveDocument;
                RegenerateModuleBlocks.Regenerate(doc);
            }
            catch (Exception ex)
            {
                ex.Error();
            }
        }
    }
}
