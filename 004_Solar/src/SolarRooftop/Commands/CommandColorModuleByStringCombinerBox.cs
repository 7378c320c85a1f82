/*
 * Registers a command that colours the modules of the active drawing by string combiner box. It
 * records usage, returns if no document is open, and hands colorModules to a CommandRunner through
 * Execute(true). colorModules forwards the IProgress it receives to the colorizator.
 */
using System;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Publishing;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Core.AutoCAD;
using Solar.Core.Devices;
using Solar.Core.Devices.DevicesDefaultData;
using Solar.Core.LayerCategories;
using Solar.Core.LayerCategoryRegistryScaffolding;
using Solar.Core.Progress;
using Solar.Core.SectionTemplateModels;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Commands
{
    public static class CommandColorModuleByStringCombinerBox
    {
        [CommandMethod("Prirador_ColorModuleByStringCombinerBox")]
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
            // Uses the same OnModules mode as the inverter and string commands and changes only
            // the ColorizationType. The document is read again at call time rather than captured
            // in Execute.
            await ModuleColorizatorForStringPlan.Create(AcadUtility.ActiveDocument)
                .Execute(ColorizationMode.OnModules, ColorizationType.ByStringCombinerBox, progress);
        }
    }
}
