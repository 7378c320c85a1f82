/*
 * Provides the AutoCAD commands behind the string mapping ribbon tab. The manual, semi-automatic
 * and automatic commands follow the same steps: record feature usage, check that a current string
 * exists and is not yet used on the drawing, then pick the ground-mount or rooftop worker for the
 * document. The chosen worker runs through a CommandRunner, and the ribbon tab gets a full update
 * afterwards. The manual and semi-automatic commands first pass through PrepareForMapping, which
 * in strict wiring mode requires two modal dialogs to be confirmed. Further commands show the tab,
 * move its string cursor, and open or erase the string plan colorization. Every command catches
 * its exceptions and passes them to Logger.Error.
 */
using Solar.Core;
using SolarRooftop.Ribbon;
using SolarRooftop.StringMapping;
using System;
using System.Threading.Tasks;

namespace SolarRooftop.Commands
{
    internal static class CommandStringMapping
    {
        /// <summary>
        /// Shown by all three mapping modes when StringPlacementSettings has no current string,
        /// ending the command before any worker is created.
        /// </summary>
        private const string NoCurrentStringMessage = "No current string is selected.";
        /// <summary>
        /// Shown when the current string is already placed on the drawing, so one string is never
        /// mapped a second time.
        /// </summary>
        private const string StringAlreadyUsedMessage = "The current string is already used on the drawing.";

        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_StringMappingTab", Autodesk.AutoCAD.Runtime.CommandFlags.Modal)]
        public static void ExecuteTab()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();

                if (AcadUtility.ActiveDocument == null)
                    return;

                // The tab is rebuilt when it is missing from the current ribbon, so that Show
                // below has a tab to activate.
                if (!AcadRibbonWorker.IsInCurrentRibbon(RibbonMappingStringTab.Tab))
                    RibbonMappingStringTab.Recreate();

                // If the tab cannot be shown, the command stops without updating it.
                if (!AcadRibbonWorker.Show(RibbonMappingStringTab.Tab))
                    return;

                RibbonMappingStringTab.FullUpdate();
            }
            catch (Exception exc) { Logger.Error(exc, true); }
        }

        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_MappingStringManual")]
        public static void ExecuteManual()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureRemote.Options.Feature.StringMappingManual);

                var doc = AcadUtility.ActiveDocument;
                if (doc == null)
                    return;

                // In strict wiring mode this returns false when the user cancels either dialog,
                // and the command then ends before any string check runs.
                if (!PrepareForMapping(doc))
                    return;

                var currentString = StringPlacementSettings.GetCurrentString();
                if (currentString == null)
                {
                    UIUtility.ShowError(NoCurrentStringMessage);
                    return;
                }

                // The used-on-drawing check runs before the runner is built, so a worker never
                // starts on a string that is already placed.
                if (StringPlacementSettings.GetIsUsedOnDrawing(currentString, true))
                {
                    UIUtility.ShowError(StringAlreadyUsedMessage);
                    return;
                }

                CommandRunner runner;
                // The ground-mount or rooftop worker is chosen here, once, from the document
                // captured at the start of the command.
                if (GroundMappingWorker.IsGroundMountSystem(doc))
                    runner = new CommandRunner(new Func<Task>(GroundMappingWorker.ExecuteManual));
                else
                    runner = new CommandRunner(new Func<Task>(RooftopMappingWorker.ExecuteManual));

                // The ribbon tab is fully updated after Execute returns, so it shows the state
                // left by the mapping.
                runner.Execute(false);
                RibbonMappingStringTab.FullUpdate();
            }
            catch (Exception exc) { Logger.Error(exc, true); }
        }

        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_MappingStringSemiAuto")]
        public static void ExecuteSemiAuto()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureRemote.Options.Feature.StringMappingSemiAuto);

                var doc = AcadUtility.ActiveDocument;
                if (doc == null)
                    return;

                if (!PrepareForMapping(doc))
                    return;

                var currentString = StringPlacementSettings.GetCurrentString();
                if (currentString == null)
                {
                    UIUtility.ShowError(NoCurrentStringMessage);
                    return;
                }

                if (StringPlacementSettings.GetIsUsedOnDrawing(currentString, true))
                {
                    UIUtility.ShowError(StringAlreadyUsedMessage);
                    return;
                }

                // Unlike manual mode, the ground or rooftop choice is made inside the lambda, from
                // the document that is active when the runner invokes it.
                var runner = new CommandRunner(new Func<Task>(async () =>
                {
                    if (GroundMappingWorker.IsGroundMountSystem(AcadUtility.ActiveDocument))
                        await GroundMappingWorker.ExecuteSemiAuto();
                    else
                        await RooftopMappingWorker.ExecuteSemiAuto();
                }));

                runner.Execute(false);
                RibbonMappingStringTab.FullUpdate();
            }
            catch (Exception exc) { Logger.Error(exc, true); }
        }
       
        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_MappingStringAuto", Autodesk.AutoCAD.Runtime.CommandFlags.Modal)]
        public static void ExecuteAuto()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureRemote.Options.Feature.StringMappingAuto);

                // Automatic wiring skips the null-document check and strict-mode preparation; the
                // workers run through a CommandRunner, as in the other modes.
                var currentString = StringPlacementSettings.GetCurrentString();
                if (currentString == null)
                {
                    UIUtility.ShowError(NoCurrentStringMessage);
                    return;
                }

                if (StringPlacementSettings.GetIsUsedOnDrawing(currentString, true))
                {
                    UIUtility.ShowError(StringAlreadyUsedMessage);
                    return;
                }

                // The worker is chosen from the active document read at this point, not from a
                // variable captured earlier.
                if (GroundMappingWorker.IsGroundMountSystem(AcadUtility.ActiveDocument))
                    new CommandRunner(new Func<Task>(GroundMappingWorker.ExecuteAuto)).Execute(false);
                else
                    new CommandRunner(new Func<Task>(RooftopMappingWorker.ExecuteAuto)).Execute(false);

                RibbonMappingStringTab.FullUpdate();
            }
            catch (Exception exc) { Logger.Error(exc, true); }
        }

        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_MappingStringReset", Autodesk.AutoCAD.Runtime.CommandFlags.Modal)]
        public static void Refresh()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();

                // The tab is refreshed, then the cursor is rewound to the first string before it
                // advances, so the search for an available string starts at the top of the list
                // rather than at the current position.
                RibbonMappingStringTab.FullUpdate();
                RibbonMappingStringTab.MoveToFirstString();
                RibbonMappingStringTab.MoveToNextAvailString();
            }
            catch (Exception exc)
            {
                Logger.Error(exc, true);
            }
        }

        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_MappingStringLast", Autodesk.AutoCAD.Runtime.CommandFlags.Modal)]
        public static void LastItemOnInverter()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();

                // The cursor jumps to the last available string only after the tab's data has been
                // refreshed.
                RibbonMappingStringTab.FullUpdate();
                RibbonMappingStringTab.MoveToLastAvailString();
            }
            catch (Exception exc)
            {
                Logger.Error(exc, true);
            }
        }

        /// <summary>
        /// Подготавливает к разводке
        /// </summary>
        private static bool PrepareForMapping(Autodesk.AutoCAD.ApplicationServices.Document doc)
        {
            // Preparation applies only in StrictWiring mode; every other mode returns true and
            // mapping proceeds at once.
            if (DrawingSettingsManager.CurrentDrawingSettings.StringMappingSettings.MappingMode != Modes.StringsMapping.StringMappingMode.StrictWiring)
                return true;

            return AskForWiring(doc);
        }

        /// <summary>
        /// Kept apart from PrepareForMapping, so that only strict wiring needs the windows loaded.
        /// </summary>
        private static bool AskForWiring(Autodesk.AutoCAD.ApplicationServices.Document doc)
        {
            // ShowModalWindow gives a nullable bool here, so only an explicit true continues; both
            // false and null cancel the mapping.
            var wiringTypeResult = UIUtility.ShowModalWindow(new Windows.StringParams.WindowWiringType());
            if (wiringTypeResult != true)
                return false;

            // The string parameters window is opened only after the wiring type window has been
            // confirmed.
            var stringSettingsResult = UIUtility.ShowModalWindow(new Windows.WindowStringParameters(doc));
            if (stringSettingsResult != true)
                return false;

            return true;
        }
        #region StringPlan
        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_StringColorization")]
        public static void ExecuteStringColorization()
        {
            try
            {
                var doc = AcadUtility.ActiveDocument;

                // Mapping highlighting is switched off in the settings and on the drawing, and any
                // running command is cancelled, before the modal colorization popup opens.
                StringPlacementSettings.SetHighlightMapping(false);
                AcadUtility.CancelCommand(null, false);
                StringMappingHighlighter.Highlight(doc, false, null, null);

                UIUtility.ShowModalWindow(new Windows.StringColorizationPlanPopup());
            }
            catch (Exception exc)
            {
                Logger.Error(exc, true);
            }
        }

        [Autodesk.AutoCAD.Runtime.CommandMethod("Prirador_EraseColorization")]
        public static void ExecuteEraseColorization()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();

                // This command uses the runner overload that supplies progress, and it creates the
                // colorizer for the document that is active when the lambda runs.
                var runner = new CommandRunner(new Func<Solar.Core.Progress.IProgress, Task>(async (progress) =>
                {
                    // Running with ColorizationType.NoColorization in OnModules mode removes the
                    // string plan colors from the modules.
                    await ModuleColorizatorForStringPlan
                    .Create(AcadUtility.ActiveDocument)
                    .Execute(ColorizationMode.OnModules, ColorizationType.NoColorization, progress);
                }));

                runner.Execute(true);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, true);
            }
        }
        #endregion


    }
}
