/*
 * Registers a command that reassigns interconnects for selected mapping string block references or
 * polarity polylines, then refreshes the mapping string ribbon tab. The work runs as an async
 * method through CommandRunner, inside a document lock. Whether the system is ground-mounted is
 * determined before the selection and passed to ChangeInterconnect. AutoCAD errors whose message
 * contains eNothingToUndo are logged without a window, while all other exceptions use the logger's
 * default.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using SolarRooftop.Ribbon;
using SolarRooftop.StringMapping;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SolarRooftop.Commands
{
    public static class CommandChangeInterconnect
    {
        [CommandMethod("Prirador_ChangeInterconnect")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_MappingString, AppConstants.PnName_ChangeInterconnect);
                CommandRunner command = new CommandRunner(Command);
                command.Execute();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only this AutoCAD error is logged with showWindow set to false.
                if (ex.Message.Contains("eNothingToUndo"))
                {
                    Logger.Error(ex, showWindow: false);
                }
                else
                {
                    Logger.Error(ex);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static async Task Command()
        {
            if (AcadUtility.ActiveDocument == null)
                return;
            var doc = AcadUtility.ActiveDocument;
            var db = doc.Database;
            // The lock is held through the selection, the awaited change and the ribbon update,
            // and is released when the using block ends.
            using (doc.LockDocument())
            {
                bool isGround = GroundMappingWorker.IsGroundMountSystem(doc);

                var ids = AcadUtility.SelectSolarObjects(doc, AppConstants.MsgSelectMappingString, new Type[] { typeof(BlockReference), typeof(Autodesk.AutoCAD.DatabaseServices.Polyline) }, new System.Collections.Generic.List<SolarEntityType> { SolarEntityType.MappingString, SolarEntityType.Polarity});
                // An empty or null selection ends the command without changes or a ribbon refresh.
                if (ids == null || ids.Length == 0)
                    return;
                ChangeInterconnect changer = new ChangeInterconnect(doc);
                await changer.Execute(ids.ToList(), isGround);
                RibbonMappingStringTab.FullUpdate();
            }
        }
    }
}
