/*
 * Registers a command that colours the modules of the active drawing by string. It passes
 * colorModules to a CommandRunner via Execute(true), and colorModules awaits a
 * ModuleColorizatorForStringPlan created for the active document.
 */
using System;
using System.Threading.Tasks;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Core.Progress;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Commands
{
    public static class CommandColorStringByModule
    {
        [CommandMethod("Prirador_ColorModuleByString")]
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
            // Differs from the inverter and combiner box commands only in passing
            // ColorizationType.ByString.
            await ModuleColorizatorForStringPlan.Create(AcadUtility.ActiveDocument)
                .Execute(ColorizationMode.OnModules, ColorizationType.ByString, progress);
        }
    }
}
