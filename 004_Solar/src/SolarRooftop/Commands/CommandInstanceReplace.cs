/*
 * Registers two commands that replace solar instances: one works on a single pick and the other on
 * a grid. Each records feature usage and checks whether the active drawing is a ground-mount
 * system. A ground-mount drawing goes to the rack replacer and any other drawing goes to the
 * module replacer, with the whole document passed in. Any exception is caught and reported through
 * the Error extension, so it is not thrown out of the command.
 */
using System;

using Autodesk.AutoCAD.Runtime;

using Solar.Core;

using SolarLayout.InstanceEditing;
using SolarRooftop.InstanceEditing;

namespace SolarRooftop.Commands
{
    class CommandInstanceReplace
    {
        [CommandMethod("Prirador_ReplaceInstance")]
        public void ExecuteReplace()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(Namespace2.Strin17, Namespace2.Strin70);

                var doc = AcadUtility.ActiveDocument;
                var db = doc.Database;
                var ed = doc.Editor;


                // This one test picks the branch. Ground-mount drawings are handled as racks and
                // all other drawings as rooftop modules.
                bool isGround = GroundMappingWorker.IsGroundMountSystem(doc);

                if (isGround)
                {
                    RackReplacer.ReplaceSingle(doc);
                }
                else
                {
                    ModuleReplacer.ReplaceSingle(doc);
                }
            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
        /// <summary>
        /// Uses the same ground-mount dispatch as ExecuteReplace but calls the grid variant of each
        /// replacer.
        /// </summary>
        [CommandMethod("Prirador_ReplaceInstanceGrid")]
        public void ExecuteReplaceGrid()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(Namespace2.Strin66, Namespace2.Strin65);
                var doc = AcadUtility.ActiveDocument;
                var db = doc.Database;
                var ed = doc.Editor;

                bool isGround = GroundMappingWorker.IsGroundMountSystem(doc);

                if (isGround)
                {
                    RackReplacer.ReplaceGrid(doc);
                }
                else
                {
                    ModuleReplacer.ReplaceGrid(doc);
                }
            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
    }
}
