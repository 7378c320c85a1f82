/*
 * Registers a command that colours the modules of the active drawing by inverter. It records
 * usage, returns if no document is open, then passes colorModules to a CommandRunner and calls
 * Execute(true).
 */
using System;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using SolarRooftop.StringMapping;
using Solar.Core;
using Solar.Core.Progress;
namespace SolarRooftop.Commands
{
    public static class CommandColorModuleByInverter
    {
        [CommandMethod("Prirador_ColorModuleByInverter")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument is null)
                {
                    return;
                }

                CommandRunner runner = new CommandRunner(colorModules);
                runner.Execute(true);
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        private static async Task colorModules(IProgress progress)
        {
            // The document is read again here, so the one used is whatever is active when the
            // runner calls this method.
            await ModuleColorizatorForStringPlan.Create(AcadUtility.ActiveDocument)
                        .Execute(ColorizationMode.OnModules, ColorizationType.ByInverter, progress);
        }
    }
}
