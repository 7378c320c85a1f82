/*
 * Registers AutoCAD commands for trees: one shows the tree configuration palette, and five start a
 * CivilDrawPolyline on a tree layer. Each drawing command records feature usage and returns if no
 * document is active. It then passes a fixed number through VSUnitsconverter.ConvertMMRounded with
 * the current drawing units, builds the CivilDrawPolyline from a layer, that value, a command name
 * and a group argument, and calls Execute. In every command an exception is caught and logged, so
 * it does not propagate out of the command.
 */
using SolarRooftop.MVVM.Views.Palettes;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;

namespace SolarRooftop.Commands
{
    internal static class CommandCivilTree
    {
        /// <summary>
        /// Sets Visible on the palette's shared Instance. Unlike the drawing commands below, it
        /// does not check for an active document first.
        /// </summary>
        [CommandMethod("Prirador_TreeConfiguration")]
        public static void ExecuteTreePalette()
        {
            try
            {
                // Usage is recorded without a feature name here, while each drawing command passes
                // its own FeatureName.
                FeatureUsage.OnFeatureUsed();
                TreeConfigurationPalette.Instance.Visible = true;
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilTreeExisting")]
        public static void TreeExisting()
        {
            try
            {
                // Usage is recorded before the document check, so it is counted even when no
                // drawing is open.
                FeatureUsage.OnFeatureUsed(FeatureName.CivilPlantingExisting);
                if (AcadUtility.ActiveDocument is null)
                    return;
                // Units are read at call time, so the converted value follows whichever drawing is
                // active when the command runs.
                var units = DrawingUnitsManager.CurrentUnits;
                // Arguments in order are the target layer, 200 converted for the current units,
                // the command name, and the trees group that existing, proposed and cut trees
                // share.
                CivilDrawPolyline drawExistingTree = new CivilDrawPolyline(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilTreeExisting,
                    VSUnitsconverter.ConvertMMRounded(200, units), CivilCommandNames.PriradorCivilTreeExisting, CivilGroupNames.PriradorTrees);
                // Any exception thrown while Execute runs reaches the catch below.
                drawExistingTree.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilTreeProposed")]
        public static void TreeProposed()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureName.CivilPlantingProposed);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                // Same setup as TreeExisting: the value 200 and the trees group, with a different
                // feature name, layer and command name.
                CivilDrawPolyline drawCivilTreeProposed = new CivilDrawPolyline(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilTreeProposed,
                    VSUnitsconverter.ConvertMMRounded(200, units), CivilCommandNames.PriradorCivilTreeProposed, CivilGroupNames.PriradorTrees);
                drawCivilTreeProposed.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilTreeStumpRemoval")]
        public static void TreeStumpRemoval()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureName.CivilPlantingStumpRemoval);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                // Passes 50 instead of 200, and string.Empty where the existing, proposed and cut
                // tree commands pass CivilGroupNames.PriradorTrees.
                CivilDrawPolyline drawCivilTreeStumpRemoval = new CivilDrawPolyline(AcadUtility.ActiveDocument,
                    LayersInformation.Instance.CivilTreeStumpRemoval,
                    VSUnitsconverter.ConvertMMRounded(50, units),
                    CivilCommandNames.PriradorCivilTreeStumpRemoval,
                    string.Empty);
                drawCivilTreeStumpRemoval.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilTreeRemoval")]
        public static void TreeRemoval()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureName.CivilPlantingRemoval);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                // Matches TreeStumpRemoval: the value 50 and an empty group argument, with its own
                // layer and command name.
                CivilDrawPolyline drawTreeRemoval = new CivilDrawPolyline(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilTreeRemoval,
                    VSUnitsconverter.ConvertMMRounded(50, units), CivilCommandNames.PriradorCivilTreeRemoval, string.Empty);
                drawTreeRemoval.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilTreeCut")]
        public static void TreeCut()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureName.CivilPlantingCut);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                // Like TreeExisting and TreeProposed, uses 200 and the shared trees group.
                CivilDrawPolyline drawTreeCut = new CivilDrawPolyline(AcadUtility.ActiveDocument, LayersInformation.Instance.CivilTreeCut,
                VSUnitsconverter.ConvertMMRounded(200, units), CivilCommandNames.PriradorCivilTreeCut, CivilGroupNames.PriradorTrees);
                drawTreeCut.Execute();
            }
            catch (System.Exception e)
            {
                // The error is only logged; this handler shows the user nothing.
                Logger.Error(e);
            }
        }
    }
}
