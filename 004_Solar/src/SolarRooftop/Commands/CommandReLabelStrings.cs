/*
 * Checks the wiring groups of the active document, then shows the relabel strings window for it.
 * The check runs first, so if it throws, the window never opens and the exception goes to the
 * Error extension.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using Solar.Core;

using SolarRooftop.StringMapping;
using SolarRooftop.Windows.StringParams;

using Autodesk.AutoCAD.Runtime;

namespace SolarRooftop.Commands
{
    public class CommandReLabelStrings
    {
        /// <summary>
        /// Empty, because the command method is static and needs no instance state.
        /// </summary>
        public CommandReLabelStrings()
        {
            
        }
        [CommandMethod("Prirador_ReLabelStrings")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(Namespace2.Strin65, Namespace2.Strin69);
                if (AcadUtility.ActiveDocument == null) return;
                Document doc = AcadUtility.ActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                ReLabelStings reLabelStings = new ReLabelStings(doc);
                // The check runs on the document before the window is created, so the window opens
                // only after the check returns.
                reLabelStings.CheckWiringGroups();

                UIUtility.ShowModalWindow(new WindowReLabelStrings(doc));
                
             

            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
    }
}
